/*
 * Composes and sends an in-game mail with an optional coin gift. OnEnable fills the receiver from
 * the static sendID and clears the other fields, and OnDisable resets sendID. FixID and FixCoin
 * normalise typed input. Send validates it, checks the sender can pay the coins plus a fee, and
 * calls the server. The reply reaches OnMailSent, which deducts the cost, refreshes the lobby
 * totals and blocks another send for 60 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using ZallaDexLogin;

public class SendMail: MBehaviour{
	public UIInput receiverID;
	public UIInput subject;
	public UIInput message;
	public UIInput coin;

	public UI_LobbyPlayer m_LobbyPlayer;

	public static int sendID = 0;

	void OnEnable(){
		// Only nine-digit ids are shown, split 3.3.3; for example, 123456789 becomes 123.456.789.
		if(sendID >= 100000000){
			string str = sendID.ToString();
			receiverID.value = str.Substring(0, 3) + '.' + str.Substring(3, 3) + '.' + str.Substring(6, 3);
		}else{
			receiverID.value = string.Empty;
		}

		subject.value = string.Empty;
		message.value = string.Empty;
		coin.value = string.Empty;
	}

	void OnDisable(){
		sendID = 0;
	}

	public void FixID(){
		string str = string.Empty;
		// Keeps only ASCII or full-width digits, inserting a dot after the third and sixth digit
		// and stopping at 11 characters; for example, "１２３４" becomes "123.4", and a trailing dot
		// left by exactly three or six digits is trimmed.
		for(int i = 0 ; i< receiverID.value.Length ; i ++){
			if(numDict.ContainsKey(receiverID.value[i])){
				str += numDict[receiverID.value[i]];
			}
			if(str.Length == 3){
				str += '.';
			}
			if(str.Length == 7){
				str += '.';
			}
			if(str.Length >= 11 ){
				break;
			}
		}
		if(str.Length > 0){
			if(str[str.Length-1] == '.' ){
				str = str.Substring(0,str.Length-1);
			}
		}
		receiverID.value = str;
	}

	public void FixCoin(){
		long amount = 0;
		if(coin.value.Length < 1){
			return;
		}
		// An unparsable or zero amount leaves the text as typed; a negative amount is made
		// positive.
		long.TryParse(coin.value, out amount);
		if( amount == 0){
			return;
		}
		if(amount < 0){
			amount = -amount;
		}
		coin.value = amount.ToString();
	}

	float timer;
	int receiver;
	long coinSent;
	long coinCost{
		get{
			// The fee is 5% rounded up: sending 1000 costs 1000 + 50 = 1050.
			return coinSent + (long)Mathf.Ceil(coinSent * 0.05f);
		}
	}
	public void Send(){
		if(Time.unscaledTime < timer){
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("waitResend"));
			return;
		}
		// Eleven characters is the 3.3.3 form that FixID produces.
		if(receiverID.value.Length != 11){
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("receiverID"));
			return;
		}
		if(subject.value.Length == 0){
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("titleerror"));
			return;
		}
		if(message.value.Length == 0){
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("messageerror"));
			return;
		}
		coinSent = 0;
		if(coin.value.Length > 0){
			long.TryParse(coin.value, out coinSent);
		}
		if(coinSent < 0){
			coinSent = -coinSent;
		}
		if(coinSent > 0 && coinSent < 100){
			coinSent = 1;
		}
		if( !MjSave.canAfford(new ItemCost(InGameCurrency.coin, coinCost)) ){
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("cannotAfford"));
			return;
		}
				receiver = 0;
				int.TryParse(receiverID.value.Replace(".", string.Empty),out receiver);
		// Ids below nine digits, including unparsable text that leaves 0, return without a
		// message.
		if( receiver < 100000000){
				return;
		}
		if( coinSent == 0){
			LoadScreen.Show(0);
			GameServer.sendMail(receiver, subject.value, message.value, coinSent, OnMailSent);
		}else{
			LoadScreen.Show(0);
			GameServer.sendMail(receiver, subject.value, message.value, coinSent, OnMailSent);
		}
	}

	void OnConfirmSending(bool confirm){
		if(confirm){
			LoadScreen.Show(0);
			GameServer.sendMail(receiver, subject.value, message.value, coinSent, OnMailSent);
		}
	}

	void OnMailSent(string error, string message){
		LoadScreen.instance.Hide(0);
		if( error != null ){
			UI_FloatMessage.OpenUI("收件人ID或送金幣設定錯誤");
		}else{
			// Coins are deducted locally only after the server accepts, so a failed send costs
			// nothing.
			if(coinSent > 0){
				MjSave.pay(new ItemCost(InGameCurrency.coin, coinCost));
			}
			string price = message.Split('|')[0];
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("mailSent")+price);
			SetActive(false);
			m_LobbyPlayer.m_Coin.SetNumber(ZallaDexLogin.GameServer.playerStats["coin"].AsLong);
			m_LobbyPlayer.m_Stone.SetNumber(ZallaDexLogin.GameServer.playerStats["gem"].AsLong);
			m_LobbyPlayer.SetLevel((string)ZallaDexLogin.GameServer.playerStats["playerLvl"]);
			timer = Time.unscaledTime + 60f;
		}
	}
	Dictionary<char, char> numDict = new Dictionary<char, char>(){
		{'0', '0'},
		{'1', '1'},
		{'2', '2'},
		{'3', '3'},
		{'4', '4'},
		{'5', '5'},
		{'6', '6'},
		{'7', '7'},
		{'8', '8'},
		{'9', '9'},
		{'０', '0'},
		{'１', '1'},
		{'２', '2'},
		{'３', '3'},
		{'４', '4'},
		{'５', '5'},
		{'６', '6'},
		{'７', '7'},
		{'８', '8'},
		{'９', '9'},
	};

}
