/*
 * Runs one slot machine screen. Menu callbacks set the bet and line counts, and PlaySlot charges
 * the stake, starts all reels and asks WinningResult for an outcome, whose callback stops each
 * reel on the returned symbol grid. When every reel reports it has stopped, NotWinDelay marks
 * special-mode cells, credits winnings and finishes rounds that have no hit lines; rounds with hit
 * lines finish in HasWinDelay once every pay line's drawing is disabled. Both finishing paths
 * report per-machine counters to GameServer, then chain into the next free or auto spin or go
 * idle. m_GameState gates the menus and the spin button, and Init must run before OpenSlotGame so
 * that the callbacks are wired.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using ZallaDexLogin;
using TelroTro;

public class ClassicControl : MonoBehaviour
{
    private const float m_AdsWaitTime = 130f;

    /// <summary>
    /// Passed only to the rule menu in OnTableClick. The machine index that drives bets, counters
    /// and special modes is m_Machine, which OpenSlotGame sets.
    /// </summary>
    public int m_MachineID;

    public UI_ClassicMain m_Main;
    public UI_ClassicLineMenu m_LineMenu;
    public UI_ClassicBetMenu m_BetMenu;
    public UI_ClassicAutoMenu m_AutoMenu;
    public UI_RuleMenu m_RuleMen;
    public SpinFruit[] m_SpinFruit;
    public PayLineBall[] m_PayLineBall;
    public UI_CheckWin m_CheckWin;
    public GameObject m_CheckWinObj;
    public UI_SpModeMessage m_SpModeMessage;
    public AudioContorl m_AudioContor;
    public SpecialMode m_SpecialModeAnimation;
    public UI_LevelUP m_LevelUP;

    /// <summary>
    /// Moves Stop, then Spin (PlaySlot), then Slow (result arrived), then DrawLine (round paid),
    /// then ShowLine or back to Stop. The line, bet and auto menus and the spin button act only in
    /// Stop or ShowLine.
    /// </summary>
    private SlotGameState m_GameState;
    private long m_JackPot;
    /// <summary>
    /// Set in OnFruitStop from WinningResult once all reels stop, and read by both finishing
    /// coroutines. When true, the win panel opens with tier 3 instead of a big-win tier.
    /// </summary>
    private bool m_jackwin;

    /// <summary>
    /// Pay lines in play. It starts at 0 and only the public SetLineCount changes it, so
    /// OnSpinClick returns early until a caller or the line menu sets it.
    /// </summary>
    private int m_NowLine;
    private int m_NowBet;
    private long m_TotalBet;
    /// <summary>
    /// Auto spins still to run after the current one. Each finishing coroutine decrements it when
    /// it starts another auto spin.
    /// </summary>
    private int m_AutoCount;
    /// <summary>
    /// Free spins still owed. The finishing coroutines check it before m_AutoCount, so free spins
    /// run first and a pending auto run resumes after them.
    /// </summary>
    private int m_FreeCount;
    /// <summary>
    /// Machine index from OpenSlotGame, which must be 0 to 9. It picks the m_BetArray row, the slot
    /// in m_SpinCount, m_WinCount and m_BSMWin, and the special-mode behaviour.
    /// </summary>
    private int m_Machine;
    /// <summary>
    /// Player level captured at the start of each spin and compared after the round to decide
    /// whether the level-up panel opens.
    /// </summary>
    private int m_Playlevel;

    /// <summary>
    /// Symbol indexes of the last stop grid as [reel, row], 5 reels by 3 rows. Each value is an
    /// index into m_FruitList.
    /// </summary>
    private int[,] m_StopFruit = new int[5, 3];
    /// <summary>
    /// True when the player pressed Spin, and free spins inherit it. In manual rounds the win-panel
    /// wait never times out.
    /// </summary>
    private bool m_Manual;
    private bool m_FreeMode;
    /// <summary>
    /// Spins and paying rounds per machine index. Every battle report sends the whole arrays.
    /// </summary>
    private int[] m_SpinCount = new int[10];
    private int[] m_WinCount = new int[10];
    /// <summary>
    /// Big-win markers by tier row (0, 1, 2) and machine column. A tier-2 win marks rows 0 to 2 and
    /// a tier-1 win marks rows 0 and 1, while a small win or a losing round resets all three for
    /// that machine.
    /// </summary>
    private int[,] m_BSMWin = new int[3, 10];
    /// <summary>
    /// Index order matters. Stop-grid values map straight into this list, so 9 is Scatter and 10 is
    /// Wild in the special-mode checks of NotWinDelay.
    /// </summary>
    private string[] m_FruitList = new string[] { "Comm1", "Comm2", "Comm3", "Comm4", 
												"Comm5", "Comm6", "Comm7", "Comm8", "Comm9",
												"Scatter", "Wild" };

    /// <summary>
    /// Per-line bet by machine row and level column. Each level is four times the previous one, so
    /// machine 4 at level 2 gives 320.
    /// </summary>
    private int[,] m_BetArray = new int[,]{
		{1,4,16,64},
		{10,40,160,640},
		{10,40,160,640},
		{10,40,160,640},
		{20,80,320,1280},
		{20,80,320,1280},		
		{20,80,320,1280},
        {30,120,480,1920},
        {30,120,480,1920},
        {30,120,480,1920}
	};

    /// <summary>
    /// Battle report body, rebuilt from scratch by each BeforeReportBattle call.
    /// </summary>
    private JSONClass result;

    // Method Delegates
    public System.Action<string, string> d_OnCoinModify;
    /// <summary>
    /// Like the coin listener above, these are optional and are invoked only when non-null, by the
    /// matching private forwarders below.
    /// </summary>
    public System.Action<string, string> d_OnGemModify;
    public System.Action<string, string> d_OnExpModify;

    /// <summary>
    /// Must run once before OpenSlotGame. It hooks the three menus to their setter callbacks, the
    /// main buttons to their click handlers, each reel's stop callback to OnFruitStop and each pay
    /// line's draw-finish callback to OnDrawLineFinish.
    /// </summary>
    public void Init()
    {

        m_LineMenu.Init(OnLineSetClick);
        m_BetMenu.Init(OnBetSetClick);
        m_AutoMenu.Init(OnAutoSetClick);

        UIEventListener.Get(m_Main.m_TableButton).onClick = OnTableClick;
        UIEventListener.Get(m_Main.m_LineButton).onClick = OnLineClick;
        UIEventListener.Get(m_Main.m_BetButton).onClick = OnBetClick;
        UIEventListener.Get(m_Main.m_AutoButton).onClick = OnAutoClick;
        UIEventListener.Get(m_Main.m_SpinButton).onClick = OnSpinClick;


        for (int i = 0; i < m_SpinFruit.Length; i++)
        {
            m_SpinFruit[i].Init();
            m_SpinFruit[i].d_OnNewFruitShow = OnFruitShow;
            m_SpinFruit[i].d_OnStop = OnFruitStop;
        }


        // OnDrawLineFinish is hooked to every line, so it checks all of them before resuming the
        // round.
        for (int i = 0; i < m_PayLineBall.Length; i++)
        {
            m_PayLineBall[i].m_DrawLine.d_OnDrawFinish = OnDrawLineFinish;
        }

    }

    /// <summary>
    /// Resets the screen for machine i_machine at bet level i_level: state Stop, no auto or free
    /// spins, zero winnings, closed menus, random idle symbols and unlit lines. i_machine must be 0
    /// to 9 and i_level 0 to 3 to index m_BetArray, and m_NowLine keeps whatever value it already
    /// had.
    /// </summary>
    public void OpenSlotGame(int i_machine, int i_level, long i_jackpot)
    {
        m_FreeMode = false;
        gameObject.SetActive(true);
        m_GameState = SlotGameState.Stop;

		SetSingleBet(m_BetArray[i_machine, i_level]);
        m_Main.m_TotalBet.SetNumber((m_NowLine * m_NowBet).ToString());
		// Passes false to SetSpinBtn when the coins cover the total stake and true otherwise. The
		// same pattern follows every bet change, line change and round end.
		if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
		{
            m_Main.SetSpinBtn(false);
		}
		else
		{
            m_Main.SetSpinBtn(true);
		}

        // Sets the total-bet display a second time, now to the per-line bet times 20, which
        // replaces the value written above.
        m_Main.m_TotalBet.SetNumber((m_BetArray[i_machine, i_level]*20));

        m_Main.m_EarnMoney.SetNumber(0);
        // Clears the auto and free counters in both the fields and the display, so a reopened
        // machine does not resume an earlier run.
        m_Main.SetAutoCount(0);
        m_AutoCount = 0;
        m_Main.SetFreeCount(0, m_FreeMode);
        m_FreeCount = 0;
        m_Machine = i_machine;

        m_AutoMenu.CloseUI();
        m_BetMenu.CloseUI();
        m_LineMenu.CloseUI();
        RefreshAllFruit();
        CloseAllLine();


        // Stored here and passed to WinningResult.PlaySlot on every spin.
        m_JackPot = i_jackpot;
        m_SpecialModeAnimation.CloseUI(m_Machine);
    }

    /// <summary>
    /// Gives each item of each reel a random symbol name. The int overload of Random.Range excludes
    /// its maximum, so any of the 11 names from Comm1 to Wild can appear.
    /// </summary>
    private void RefreshAllFruit()
    {
        for (int i = 0; i < m_SpinFruit.Length; i++)
        {
            SpinFruit spinFruit = m_SpinFruit[i];
            spinFruit.Init();
            for (int j = 0; j < spinFruit.m_FruitItem.Length; j++)
            {
                spinFruit.m_FruitItem[j].GetComponent<UISprite>().spriteName = m_FruitList[Random.Range(0, m_FruitList.Length)];
            }
        }

    }

    /// <summary>
    /// Hides the machine and its win panel. The state fields keep their values until the next
    /// OpenSlotGame.
    /// </summary>
    public void CloseSlotGame()
    {
        gameObject.SetActive(false);
        m_CheckWin.CloseUI();
    }


    /// <summary>
    /// Forwards the server's coin-update result to the optional listener, and drops it when no
    /// listener is set.
    /// </summary>
    private void OnCoinModify(string error, string message)
    {
        if (d_OnCoinModify != null)
        {
            d_OnCoinModify(error, message);
        }
    }

    private void OnGemModify(string error, string message)
    {
        if (d_OnGemModify != null)
        {
            d_OnGemModify(error, message);
        }
    }

    private void OnExpModify(string error, string message)
    {
        if (d_OnExpModify != null)
        {
            d_OnExpModify(error, message);
        }
    }
    private void OnFruitShow(GameObject i_go)
    {
    }

    // Play Slot
    private void PlaySlot(bool i_free, bool i_manual)
    {
        // Starts one spin. i_free skips the coin charge and i_manual marks a player-started spin.
        // XP and the coin charge go to the server before the reels start, then the outcome is
        // requested from WinningResult, whose callback OnGetSlotResult stops the reels.
        m_AudioContor.instance.PlaySound(1);
        m_Playlevel = GameServer.playerStats["playerLvl"].AsInt;

        m_Manual = i_manual;
        m_FreeMode = i_free;

        // XP is the total stake divided by 400 with integer division, with a minimum of 1. For
        // example, 20 lines at 160 gives 3200 / 400 = 8, and 5 lines at 10 gives 0, which is
        // raised to 1.
        int _xp = (m_NowBet * m_NowLine) / 400;
        if (_xp == 0) { _xp = 1; }

        GameServer.addXP(_xp, OnExpModify);
        // Only paid spins spend the total stake, while free spins still earn XP.
        if (!i_free) GameServer.statsQuery(new StatsQuery(StatsAction.spend, "coin", m_NowLine * m_NowBet), OnCoinModify);

        // In free mode, machines 4, 7 and 9 show the wild-mode animation and machines 1, 2, 3, 5
        // and 8 close the special-mode UI. Outside free mode it is always closed, and machines 0
        // and 6 in free mode leave it as it is.
        if(m_FreeMode == true)
		{
			if (m_Machine == 4 || m_Machine == 7 || m_Machine == 9)
			{
				m_SpecialModeAnimation.ShowWildMode();
			}
		}
		if(m_FreeMode == true)
		{
			if (m_Machine == 1 || m_Machine == 2 || m_Machine == 3 || m_Machine == 5 || m_Machine == 8)
			{
				m_SpecialModeAnimation.CloseUI(m_Machine);
			}
		}
		if(m_FreeMode == false)
		{
			m_SpecialModeAnimation.CloseUI(m_Machine);
		}

        
        m_GameState = SlotGameState.Spin;
        StartSpinAllFruit();

        // Counted before the result arrives, so the report for this round includes the spin.
        m_SpinCount[m_Machine]++;

        WinningResult.instance.PlaySlot(m_NowLine, m_NowBet, m_JackPot, m_FreeMode, m_Machine, OnGetSlotResult);
        CloseAllLine();
        m_Main.m_EarnMoney.SetNumber(0);
    }

    private void StartSpinAllFruit()
    {
        for (int i = 0; i < m_SpinFruit.Length; i++)
        {
            m_SpinFruit[i].StartSpin();
        }

    }

    private void CloseAllLine()
    {
        for (int i = 0; i < m_PayLineBall.Length; i++)
        {
            m_PayLineBall[i].SetLight(false);
        }
    }

    /// <summary>
    /// Result callback: switches to Slow and stops every reel on the grid that WinningResult holds.
    /// </summary>
    private void OnGetSlotResult()
    {
        m_GameState = SlotGameState.Slow;
        StopSpinAllFruit();
    }


    /// <summary>
    /// Assumes 5 reels of 3 rows. Each reel receives the names of its three stop symbols, and the
    /// indexes are copied into m_StopFruit for the special-mode checks in NotWinDelay.
    /// </summary>
    private void StopSpinAllFruit()
    {
        int[,] stopFruit = WinningResult.instance.GetStopFruit();

        for (int r = 0; r < 5; r++)
        {
            // Grid values must be 0 to 10 to index m_FruitList.
            m_SpinFruit[r].StopSpin(m_FruitList[stopFruit[r, 0]], m_FruitList[stopFruit[r, 1]], m_FruitList[stopFruit[r, 2]]);

            m_StopFruit[r, 0] = stopFruit[r, 0];
            m_StopFruit[r, 1] = stopFruit[r, 1];
            m_StopFruit[r, 2] = stopFruit[r, 2];

        }
    }

    /// <summary>
    /// Every reel calls this when it stops. The early return keeps the round waiting, so the
    /// finishing coroutine starts only once the last reel is down.
    /// </summary>
    private void OnFruitStop()
    {
        for (int i = 0; i < m_SpinFruit.Length; i++)
        {
            if (!m_SpinFruit[i].IsStop())
            {
                return;
            }
        }

        m_jackwin = WinningResult.instance.GetJackPot();		

        StartCoroutine(NotWinDelay());
    }

    /// <summary>
    /// Runs after all reels stop. It marks special-mode cells, then splits on the result. With hit
    /// lines it lights them, credits the win and leaves the rest to HasWinDelay. With money but no
    /// lines, or with nothing won, it finishes the round here and chains the next spin.
    /// </summary>
    private IEnumerator NotWinDelay()
    {
        List<HitLine> hitList = WinningResult.instance.GetLineResult();
		// Opens the special-mode UI on every round, and the checks below close it again where
		// needed.
		m_SpecialModeAnimation.OpenUI(m_Machine);
		int _count = 0;
		// The cell index is reel * 3 + row, so reel 2, row 1 is cell 7, and the grid covers cells
		// 0 to 14.
		for(int i = 0;i<5;i++)
		{
			for(int j = 0;j<3;j++)
			{
				// Free spins on machine 0 mark Wild cells (10), and machines 2, 3 and 5 mark
				// Scatter cells (9). Machine 1 marks cells holding index 0 or 1, with variant 0 or
				// 1.
				if(m_FreeMode == true && m_Machine ==0)
				{
					if(m_StopFruit[i,j] == 10)
					{
						m_SpecialModeAnimation.ShowTextureMode(i*3+j);
					}
				}
				else if(m_FreeMode == true && m_Machine ==1)
				{
					if(m_StopFruit[i,j] == 0)
					{
						m_SpecialModeAnimation.ShowTextureChMode(i*3+j,0);
					}
					else if(m_StopFruit[i,j] == 1)
					{
						m_SpecialModeAnimation.ShowTextureChMode(i*3+j,1);
					}
				}
				else if(m_FreeMode == true && m_Machine ==2)
				{
					if(m_StopFruit[i,j] == 9)
					{
						m_SpecialModeAnimation.ShowTextureMode(i*3+j);
					}
				}
				else if(m_FreeMode == true && m_Machine ==3)
				{
					if(m_StopFruit[i,j] == 9)
					{
						_count++;
						m_SpecialModeAnimation.ShowTextureMode(i*3+j);
					}
				}
				else if(m_FreeMode == true && m_Machine ==5)
				{
					if(m_StopFruit[i,j] == 9)
					{
						m_SpecialModeAnimation.ShowTextureMode(i*3+j);
					}
				}
				else if(m_FreeMode == true && m_Machine ==8)
				{
					// Machine 8 uses one value from WinningResult for every cell, so unless that
					// value is 5, all 15 cells are marked with it.
					int _mj = WinningResult.instance.GetMJWin();
					if(_mj != 5)
					{
						m_SpecialModeAnimation.ShowTextureChMode(i*3+j,_mj);
					}
				}
			}
		}
		// Machine 3 counts Scatter cells only in free mode. Outside free mode the count stays 0,
		// so the UI is always closed, and in free mode fewer than 3 Scatters also close it.
		if(_count <3 && m_Machine ==3)
		{
			m_SpecialModeAnimation.CloseUI(m_Machine);
		}

        float _timeCount = 0f;

        // One earn value drives all three branches below. A round with hit lines counts as a win
        // even when this value is zero.
        long setEarnMoney = WinningResult.instance.GetEarnMoney();
        // Hit lines: the payout happens now. HasWinDelay then shows the tier panel and chains the
        // next spin, started from OnDrawLineFinish once every pay line's drawing is disabled.
        if (hitList.Count > 0)
        {
            m_GameState = SlotGameState.DrawLine;

            for (int r = 0; r < hitList.Count; r++)
            {
                // LineIdx indexes m_PayLineBall, so it must be below that array's length.
                m_PayLineBall[hitList[r].LineIdx].SetLight(true);
            }

            m_WinCount[m_Machine]++;

            GameServer.statsQuery(new StatsQuery(StatsAction.earn, "coin", setEarnMoney), OnCoinModify);
            m_Main.m_EarnMoney.SetNumber(setEarnMoney);
        }
        else if (setEarnMoney > 0 && hitList.Count <= 0)
        {
            // Paid without hit lines: the whole round, including the tier panel and the next spin,
            // finishes in this branch.
            m_GameState = SlotGameState.DrawLine;

            m_WinCount[m_Machine]++;

            GameServer.statsQuery(new StatsQuery(StatsAction.earn, "coin", setEarnMoney), OnCoinModify);
            m_Main.m_EarnMoney.SetNumber(setEarnMoney);

            // Tiers are multiples of the total stake and are skipped on a jackpot. With a total of
            // 100, 1500 is tier 0 (over 10x, at most 20x), 2500 is tier 1 and 3100 is tier 2,
            // while exactly 1000 falls through to the small-win path.
            if (setEarnMoney > (10 * m_NowBet * m_NowLine) && setEarnMoney <= (20 * m_NowBet * m_NowLine) && !m_jackwin)
            {
                m_CheckWin.OpenUI(0, WinningResult.instance.GetEarnMoney());
                // This branch sets the markers to 1, whereas HasWinDelay increments them.
                m_BSMWin[0, m_Machine] = 1;
            }
            else if (setEarnMoney > (20 * m_NowBet * m_NowLine) && setEarnMoney <= (30 * m_NowBet * m_NowLine) && !m_jackwin)
            {
                m_CheckWin.OpenUI(1, WinningResult.instance.GetEarnMoney());
                m_BSMWin[0, m_Machine] = 1;
                m_BSMWin[1, m_Machine] = 1;
            }
            else if (setEarnMoney > (30 * m_NowBet * m_NowLine) && !m_jackwin)
            {
                m_CheckWin.OpenUI(2, WinningResult.instance.GetEarnMoney());
                m_BSMWin[0, m_Machine] = 1;
                m_BSMWin[1, m_Machine] = 1;
                m_BSMWin[2, m_Machine] = 1;
            }
            else if (m_jackwin)
            {
                m_CheckWin.OpenUI(3, WinningResult.instance.GetEarnMoney());
            }
            else
            {
                // Small win: plays sound 2, shows the money popup, clears the big-win markers and
                // waits two seconds.
                m_AudioContor.PlaySound(2);
                GetMoney.instance.Open(setEarnMoney);
                m_BSMWin[0, m_Machine] = 0;
                m_BSMWin[1, m_Machine] = 0;
                m_BSMWin[2, m_Machine] = 0;
                yield return new WaitForSeconds(2f);
            }

            // The report goes out before the panel wait, so it is sent even while a manual player
            // keeps the panel open.
            BeforeReportBattle();

            // Polls the win panel every 0.2 s. Auto rounds stop waiting after about two seconds of
            // accumulated time, while manual rounds never advance the timer and wait until the
            // panel becomes inactive. In both cases the panel object is then forced inactive.
            while (_timeCount <= 2f)
            {
                yield return new WaitForSeconds(0.2f);

                if (!m_Manual)
                    _timeCount += 0.2f;

                if (!m_CheckWinObj.activeInHierarchy)
                    break;
            }
            m_CheckWinObj.SetActive(false);

            // A level higher than at spin start means this round levelled the player up, and the
            // panel gets two seconds.
            if (m_Playlevel < GameServer.playerStats["playerLvl"].AsInt)
            {
                m_LevelUP.OpenUI();
                yield return new WaitForSeconds(2f);
            }
            // On machine 6 in free mode, every paying spin earns one extra free spin.
            if (m_FreeMode == true && m_Machine == 6 && setEarnMoney > 0)
            {
                m_FreeCount = m_FreeCount + 1;
                // The message prefixes the localized text with the number of spins added.
                UI_FloatMessage.OpenUI("1" + TextLocalization.Language.text("addfreespin1"));
                SetFreeCount(m_FreeCount);
                yield return new WaitForSeconds(1f);
            }
            // Spins awarded by this result. During free mode they extend the run by 5 on machine 3
            // and by 1 elsewhere, whatever the count. Otherwise they start a free run of that
            // length, with its intro message and animation.
            int freeCount = WinningResult.instance.GetFreeCount();

            if (freeCount > 0)
            {
                if (m_FreeMode)
                {
					if(m_Machine == 3)
					{
						m_FreeCount = m_FreeCount + 5;
						UI_FloatMessage.OpenUI("5" + TextLocalization.Language.text("addfreespin1"));
					}
					else
					{
						m_FreeCount++;
					}
                    SetFreeCount(m_FreeCount);
                }
                else
                {
                    SetFreeCount(freeCount);
                    m_SpModeMessage.OpenUI(m_Machine, freeCount);
                    m_SpecialModeAnimation.OpenUI(m_Machine);
					yield return new WaitForSeconds(2f);
                }
            }

            // BilOsanaShowADS is called at every round end unless auto spins remain.
            if (m_AutoCount <= 0 ) AdsController.BilOsanaShowADS(false, false, false);
			
			// Next step: a free spin first, carrying the manual flag over. Otherwise an auto spin
			// runs if the coins cover the stake, or the machine goes idle.
			if (m_FreeCount > 0)
            {
                PlaySlot(true, m_Manual);
                // The counter drops after PlaySlot starts the spin, so a count of 3 runs exactly 3
                // more spins.
                SetFreeCount(m_FreeCount = m_FreeCount - 1);
            }
            else if (m_AutoCount > 0)
            {
                SetFreeCount(0);

                // Auto spins hide the free-spin counter. When the coins fall short, autoplay is
                // cleared and the state returns to Stop.
                m_Main.m_FreeCount.gameObject.SetActive(false);
                if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
                {
                    PlaySlot(false, false);
                    m_Main.SetSpinBtn(true);
                    SetAutoCount(m_AutoCount = m_AutoCount - 1);
                }
                else
                {
                    m_GameState = SlotGameState.Stop;
                    UI_FloatMessage.OpenUI(TextLocalization.Language.text("cannotAfford"));
                    m_Main.SetSpinBtn(true);
                    SetAutoCount(0);
                }
            }
            else
            {
                SetFreeCount(0);
                m_Main.m_FreeCount.gameObject.SetActive(false);
                m_GameState = SlotGameState.Stop;

                if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
                {
                    m_Main.SetSpinBtn(false);
                }
                else
                {
                    m_Main.SetSpinBtn(true);

                }

            }

            // A chained spin has already set Spin. Otherwise the round ends in ShowLine, which
            // enables the menus again, and this also replaces a Stop set just above.
            if (m_GameState != SlotGameState.Spin) m_GameState = SlotGameState.ShowLine;

        }
        else if (setEarnMoney <= 0 && hitList.Count <= 0)
        {
            // Nothing won: clear the big-win markers, send the report and chain the next spin.
            // There is no panel wait here, and the state ends as Stop or Spin rather than
            // ShowLine.
            m_BSMWin[0, m_Machine] = 0;
            m_BSMWin[1, m_Machine] = 0;
            m_BSMWin[2, m_Machine] = 0;
            BeforeReportBattle();

            if (m_Playlevel < GameServer.playerStats["playerLvl"].AsInt)
            {
                m_LevelUP.OpenUI();
                yield return new WaitForSeconds(2f);
            }

            if (m_AutoCount <= 0 ) AdsController.BilOsanaShowADS(false, false, false);

            // Unlike the winning paths, free and auto spins here wait one second before PlaySlot.
            if (m_FreeCount > 0)
            {
                yield return new WaitForSeconds(1f);
                PlaySlot(true, m_Manual);
                SetFreeCount(m_FreeCount = m_FreeCount - 1);
            }
            else if (m_AutoCount > 0)
            {
                SetFreeCount(0);
                m_Main.m_FreeCount.gameObject.SetActive(false);
                if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
                {
                    yield return new WaitForSeconds(1f);
                    PlaySlot(false, false);
                    m_Main.SetSpinBtn(true);
                    SetAutoCount(m_AutoCount = m_AutoCount - 1);
                }
                else
                {
                    UI_FloatMessage.OpenUI(TextLocalization.Language.text("cannotAfford"));
                    m_Main.SetSpinBtn(true);
                    SetAutoCount(0);
                    m_GameState = SlotGameState.Stop;
                }



            }
            else
            {
                SetFreeCount(0);
                m_Main.m_FreeCount.gameObject.SetActive(false);
                m_GameState = SlotGameState.Stop;

                if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
                {
                    m_Main.SetSpinBtn(false);
                }
                else
                {
                    m_Main.SetSpinBtn(true);

                }
            }
        }
    }

    /// <summary>
    /// Each pay line calls this when its drawing finishes. The round resumes only when no line's
    /// DrawLine is still enabled.
    /// </summary>
    private void OnDrawLineFinish()
    {
        for (int i = 0; i < m_PayLineBall.Length; i++)
        {
            if (m_PayLineBall[i].m_DrawLine.enabled)
            {
                return;
            }
        }


        StartCoroutine(HasWinDelay());
    }

    /// <summary>
    /// Finishes a round that had hit lines, once the lines are drawn. NotWinDelay has already
    /// credited the coins. The steps match its paid-without-lines branch, except that the big-win
    /// markers are incremented, so repeated big wins on one machine count up until a small win or a
    /// losing round resets them.
    /// </summary>
    private IEnumerator HasWinDelay()
    {
        long setEarnMoney = WinningResult.instance.GetEarnMoney();
        if (setEarnMoney > (10 * m_NowBet * m_NowLine) && setEarnMoney <= (20 * m_NowBet * m_NowLine) && !m_jackwin)
        {
            m_CheckWin.OpenUI(0, WinningResult.instance.GetEarnMoney());
            m_BSMWin[0, m_Machine]++;
        }
        else if (setEarnMoney > (20 * m_NowBet * m_NowLine) && setEarnMoney <= (30 * m_NowBet * m_NowLine) && !m_jackwin)
        {
            m_CheckWin.OpenUI(1, WinningResult.instance.GetEarnMoney());
            m_BSMWin[0, m_Machine]++;
            m_BSMWin[1, m_Machine]++;
        }
        else if (setEarnMoney > (30 * m_NowBet * m_NowLine) && !m_jackwin)
        {
            m_CheckWin.OpenUI(2, WinningResult.instance.GetEarnMoney());
            m_BSMWin[0, m_Machine]++;
            m_BSMWin[1, m_Machine]++;
            m_BSMWin[2, m_Machine]++;
        }
        else if (m_jackwin)
        {
            m_CheckWin.OpenUI(3, WinningResult.instance.GetEarnMoney());
        }
        else
        {
            m_AudioContor.PlaySound(2);
            GetMoney.instance.Open(setEarnMoney);
            m_BSMWin[0, m_Machine] = 0;
            m_BSMWin[1, m_Machine] = 0;
            m_BSMWin[2, m_Machine] = 0;
            yield return new WaitForSeconds(2f);

        }

        BeforeReportBattle();

        float _timeCount = 0f;

        // Same polling as in NotWinDelay: auto rounds give up after about two seconds, and manual
        // rounds wait for the panel to close.
        while (_timeCount <= 2f)
        {
            yield return new WaitForSeconds(0.2f);

            if (!m_Manual)
                _timeCount += 0.2f;

            if (!m_CheckWinObj.activeInHierarchy)
                break;

        }


        m_CheckWinObj.SetActive(false);

        if (m_Playlevel < GameServer.playerStats["playerLvl"].AsInt)
        {
            m_LevelUP.OpenUI();
            yield return new WaitForSeconds(2f);
        }

        // The extra free spin for each paying spin on machine 6, as in NotWinDelay.
        if (m_FreeMode == true && m_Machine == 6 && setEarnMoney >0)
        {
            m_FreeCount++;
            UI_FloatMessage.OpenUI("1" + TextLocalization.Language.text("addfreespin1"));
            SetFreeCount(m_FreeCount);
            yield return new WaitForSeconds(1f);
        }

        // Retriggers during free mode add 5 spins on machine 3 and 1 elsewhere. A fresh award sets
        // the counter to the awarded count.
        int freeCount = WinningResult.instance.GetFreeCount();

        if (freeCount > 0)
        {
            if (m_FreeMode)
            {
				if(m_Machine == 3)
				{
					m_FreeCount = m_FreeCount +5;
					UI_FloatMessage.OpenUI("5" + TextLocalization.Language.text("addfreespin1"));
				}
				else
				{
					m_FreeCount++;
				}
                SetFreeCount(m_FreeCount);
            }
            else
            {
                SetFreeCount(freeCount);
                m_SpModeMessage.OpenUI(m_Machine, freeCount);
                m_SpecialModeAnimation.OpenUI(m_Machine);
				yield return new WaitForSeconds(2f);
            }

        }

        if (m_AutoCount <= 0 ) AdsController.BilOsanaShowADS(false, false, false);

        // Free spins take priority over auto spins. The counter is reduced after PlaySlot has
        // started the spin.
        if (m_FreeCount > 0)
        {
            PlaySlot(true, m_Manual);
            SetFreeCount(m_FreeCount = m_FreeCount - 1);
        }
        else if (m_AutoCount > 0)
        {
            SetFreeCount(0);
            m_Main.m_FreeCount.gameObject.SetActive(false);
            if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
            {
                PlaySlot(false, false);
                m_Main.SetSpinBtn(true);
                SetAutoCount(m_AutoCount = m_AutoCount - 1);
            }
            else
            {
                m_GameState = SlotGameState.Stop;
                UI_FloatMessage.OpenUI(TextLocalization.Language.text("cannotAfford"));
                m_Main.SetSpinBtn(true);
                SetAutoCount(0);
            }
        }
        else
        {
            // With no spins left, the state is still DrawLine at this point and becomes ShowLine
            // below.
            SetFreeCount(0);
            m_Main.m_FreeCount.gameObject.SetActive(false);
            if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
            {
                m_Main.SetSpinBtn(false);
            }
            else
            {
                m_Main.SetSpinBtn(true);

            }
        }

        // The round ends in ShowLine unless a chained spin has already set Spin.
        if (m_GameState != SlotGameState.Spin) m_GameState = SlotGameState.ShowLine;

    }

    // Button Control
    private void OnTableClick(GameObject i_go)
    {
        // Opens the rules for m_MachineID with the per-line and total bet, and is allowed in any
        // state.
        m_AudioContor.instance.PlaySound(0);

        m_RuleMen.OpenUI(m_MachineID, m_NowBet, m_NowLine * m_NowBet);
    }

    private void OnLineClick(GameObject i_go)
    {
        m_AudioContor.instance.PlaySound(0);
        // Opens only while idle or showing a finished round, so the line count cannot change
        // mid-spin.
        if (m_GameState == SlotGameState.Stop || m_GameState == SlotGameState.ShowLine)
        {
            m_LineMenu.OpenUI();
        }
    }

    private void OnBetClick(GameObject i_go)
    {
        m_AudioContor.instance.PlaySound(0);
        // Same state gate as the line menu, so the bet cannot change while reels spin.
        if (m_GameState == SlotGameState.Stop || m_GameState == SlotGameState.ShowLine)
        {
            m_BetMenu.OpenUI();
        }
    }

    private void OnAutoClick(GameObject i_go)
    {
        m_AudioContor.instance.PlaySound(0);
        // Clears the remaining auto spins before checking the state. A press during an auto run
        // therefore stops it after the current spin, even though the menu stays closed.
        SetAutoCount(0);

        if (m_GameState == SlotGameState.Stop || m_GameState == SlotGameState.ShowLine)
        {
            m_AutoMenu.OpenUI();
        }
    }

    private void OnSpinClick(GameObject i_go)
    {
        // Needs a line count and bet above zero, plus an idle or finished round. A manual spin
        // passes i_manual as true, so the win panel waits for the player.
        if (m_NowLine <= 0 || m_NowBet <= 0)
        {
            return;
        }

        if (m_GameState == SlotGameState.Stop || m_GameState == SlotGameState.ShowLine)
        {
            if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
            {
                PlaySlot(false, true);
                m_Main.SetSpinBtn(true);
            }
            else
            {
                UI_FloatMessage.OpenUI(TextLocalization.Language.text("cannotAfford"));
                m_Main.SetSpinBtn(true);
            }
            
        }

    }

    /// <summary>
    /// i_value counts the spin started here, so SetAutoCount gets one less: choosing 10 starts one
    /// spin and leaves 9. With too few coins or a busy state nothing starts, and the menu closes in
    /// every case.
    /// </summary>
    private void OnAutoSetClick(int i_value)
    {
        if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
        {
            if (m_GameState == SlotGameState.Stop || m_GameState == SlotGameState.ShowLine)
            {
                SetAutoCount(i_value - 1);
                PlaySlot(false, false);
                m_Main.SetSpinBtn(true);
            }

        }
        else
        {
            UI_FloatMessage.OpenUI(TextLocalization.Language.text("cannotAfford"));
            m_Main.SetSpinBtn(true);
        }
        m_AutoMenu.CloseUI();

    }

    /// <summary>
    /// Applies a bet chosen in the bet menu, refreshes the total and the spin button, then closes
    /// the menu.
    /// </summary>
    private void OnBetSetClick(int i_bet)
    {
        m_AudioContor.instance.PlaySound(0);
        SetSingleBet(i_bet);
        m_Main.m_TotalBet.SetNumber((m_NowLine * m_NowBet).ToString());
        if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
        {
            m_Main.SetSpinBtn(false);
        }
        else
        {
            m_Main.SetSpinBtn(true);

        }
        m_BetMenu.CloseUI();
    }

    /// <summary>
    /// Applies a line count chosen in the line menu, with the same refresh and close steps as a bet
    /// change.
    /// </summary>
    private void OnLineSetClick(int i_count)
    {
        m_AudioContor.instance.PlaySound(0);
        SetLineCount(i_count);
        m_Main.m_TotalBet.SetNumber(m_NowLine * m_NowBet);
        if (GameServer.playerStats["coin"].AsLong >= (m_NowBet * m_NowLine))
        {
            m_Main.SetSpinBtn(false);
        }
        else
        {
            m_Main.SetSpinBtn(true);

        }
        m_LineMenu.CloseUI();
    }

    /// <summary>
    /// Public so the line count can be set from outside, since OpenSlotGame does not set it.
    /// </summary>
    public void SetLineCount(int i_count)
    {
        m_NowLine = i_count;
        m_Main.m_LineCount.SetNumber(i_count.ToString());
    }
    private void SetSingleBet(int i_bet)
    {
        m_NowBet = i_bet;
        m_Main.m_SingleBet.SetNumber(i_bet.ToString());
    }

    private void SetAutoCount(int i_value)
    {
        m_AutoCount = i_value;
        m_Main.SetAutoCount(i_value);
    }

    /// <summary>
    /// The display reads m_FreeMode, so calls made right after PlaySlot show the counter in the
    /// mode of the spin just started.
    /// </summary>
    private void SetFreeCount(int i_value)
    {
        m_FreeCount = i_value;
        m_Main.SetFreeCount(i_value, m_FreeMode);
    }

    /// <summary>
    /// Logs the round and sends every per-machine counter to the server. Each counter is wrapped in
    /// an object with updateSetting, dataValue, dataType number and inc true. Key suffixes a to j
    /// match machine indexes 0 to 9: slotrot holds spins, slotwin paying rounds, and slotbw, slotsw
    /// and slotmw m_BSMWin rows 0, 1 and 2.
    /// </summary>
    private void BeforeReportBattle()
    {
        Debug.Log("使用的老虎機:" + m_Machine + " ,本局線: " + m_NowLine + " ,本局投注: " + m_NowBet + " ,本局總投注:" + m_NowBet * m_NowLine + " ,本局中獎線數:" + WinningResult.instance.GetLineResult().Count + " ,本局中獎金額:" + WinningResult.instance.GetEarnMoney());
        Debug.Log("使用的老虎機:" + m_Machine + " ,旋轉次數:" + m_SpinCount[m_Machine] + " ,中獎次數:" + m_WinCount[m_Machine]);

        result = new JSONClass();

        result["baccarat"].AsBool = true;
        result["gameMode"].AsInt = m_Machine;
        // point carries the locally saved coin value, xp is always 0, and coin carries this
        // round's winnings.
        result["point"] = MjSave.instance.coin.ToString();
        result["xp"].AsFloat = 0f;
        result["coin"] = WinningResult.instance.GetEarnMoney().ToString();

        JSONClass form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[0];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotrota"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[1];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotrotb"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[2];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotrotc"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[3];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotrotd"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[4];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotrote"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[5];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotrotf"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[6];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotrotg"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[7];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotroth"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[8];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotroti"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_SpinCount[9];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotrotj"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[0];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwina"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[1];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwinb"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[2];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwinc"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[3];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwind"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[4];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwine"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[5];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwinf"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[6];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwing"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[7];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwinh"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[8];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwini"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_WinCount[9];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotwinj"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 0];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwa"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 1];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwb"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 2];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwc"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 3];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwd"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 4];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwe"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 5];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwf"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 6];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwg"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 7];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwh"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 8];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwi"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[0, 9];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotbwj"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 0];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswa"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 1];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswb"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 2];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswc"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 3];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswd"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 4];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswe"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 5];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswf"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 6];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswg"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 7];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswh"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 8];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswi"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[1, 9];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotswj"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 0];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwa"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 1];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwb"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 2];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwc"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 3];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwd"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 4];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwe"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 5];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwf"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 6];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwg"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 7];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwh"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 8];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwi"] = form;

        form = new JSONClass();
        form["updateSetting"].AsBool = true;
        form["dataValue"].AsInt = m_BSMWin[2, 9];
        form["dataType"] = "number";
        form["inc"] = "true";
        result["slotmwj"] = form;
        Debug.Log("Json:" + result);

        // OnBattleReport then requests the daily update whatever the report's error string holds.
        GameServer.reportBattle(result, OnBattleReport);
    }

    private void OnBattleReport(string error, JSONClass message)
    {
        GameServer.dailyDoneQuery(OnDailyUpdated);
    }

    /// <summary>
    /// The daily-query result is not used.
    /// </summary>
    private void OnDailyUpdated(string error, string message)
    {
    }
}
