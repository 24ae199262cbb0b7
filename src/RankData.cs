/*
 * Converts server ranking entries into display rows, one per entry, in input order.
 */
using UnityEngine;

public struct RankData{
	public int Rank ;
    public string fbid;
	public string PlayerName ;
	public string TitleID ;
	public string CompareValue ;
	
	public static RankData[] Parse( ZallaDexLogin.Ranking[] input , bool isCoin = false ){
		RankData[] datas = new RankData[ input.Length ];
		for (var i = 0; i < datas.Length; i++) {
            datas[i].Rank = input[i].rank;
            datas[i].fbid = input[i].fbid;
            // The nick holds a name and an optional title ID separated by '|'. For example,
            // "name|TLE00005" gives the name "name" and the title "TLE00005", and a nick without
            // '|' gets "TLE00000".
            string[] infos = input[i].nick.Split('|');
            datas[i].PlayerName = infos[0];
            if (infos.Length > 1)
                datas[i].TitleID = infos[1];
            else
                datas[i].TitleID = "TLE00000";
            datas[i].CompareValue = isCoin ? input[i].score.MjCoinString() : input[i].score.ToString();
        }
		return datas ;
	}
}
