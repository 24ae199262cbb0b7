/*
 * Draws and scores one slot-machine spin on the client. Start loads reels, paylines, the pay table
 * and scatter free-spin counts from the "slot" JSON resource. PlaySlot then has ShuffleFruit fill
 * a 5-reel by 3-row grid from each reel's weighted symbol bag, with extra rules per machine in
 * free mode. CalculateResult totals line pays (via GetHitLine and GetOdds), a jackpot, scatter
 * pays and free-mode bonuses. All results are filled in before the caller's callback fires one
 * second later and are read back through the getters, while m_SpFruitResult carries cells from one
 * free spin to the next.
 */
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;

public class WinningResult : MonoBehaviour {
    /// <summary>
    /// Set by Start, so it points at the last instance to start and is null before any has started.
    /// </summary>
    public static WinningResult instance;
    //--Event--
    System.Action d_OnGetResult;
    //----------
    //===Config====
    int[][] m_FruitBag;
    /// <summary>
    /// Indexed [payline, reel]; each value is the row (0 to 2) whose symbol that payline reads on
    /// that reel.
    /// </summary>
    int[,] m_PayLineConfig;
    /// <summary>
    /// One array per symbol id, indexed by 5 minus hit count: entry 0 pays five in a row, entry 1
    /// four, and so on.
    /// </summary>
    float[][] m_PayTableConfig;
    /// <summary>
    /// Free-spin counts indexed by 5 minus the number of Scatters on the grid.
    /// </summary>
    int[] m_ScatterConfig;
    /// <summary>
    /// Array position is the symbol id used everywhere else: 0 to 8 ordinary, 9 Scatter, 10 Wild,
    /// matching m_Scatter and m_Wild; the names are also the JSON keys read by LoadConfig.
    /// </summary>
    readonly string[] m_FruitName = { "Comm1", "Comm2", "Comm3", "Comm4", "Comm5", "Comm6", "Comm7", "Comm8", "Comm9", "Scatter", "Wild" };
    /// <summary>
    /// Highest ordinary symbol id; GetHitLine counts a run only for ids up to this value.
    /// </summary>
    readonly int m_MaxComm = 8;
    readonly int m_Scatter = 9;
    readonly int m_Wild = 10;
    //-------
    //====結果====
    int[,] m_FruitResult; //畫面轉輪結果
    /// <summary>
    /// Winning lines of the last spin; CalculateResult makes a new list each time.
    /// </summary>
    List<HitLine> m_LineResult;
    long m_MoneyResult;
    long m_JackPot;
    bool m_JackPotWin;//算出來jackpot是大獎玩家贏的老虎機
    /// <summary>
    /// Every non-free spin sets each cell to 0; free spins overwrite the cells they draw, and
    /// machines 4, 7 and 9 leave their forced Wild reels untouched, so those cells keep older
    /// values.
    /// </summary>
    public int[,] m_SpFruitResult = new int[5,3];//為了讓Wild不會特別出現+Wild其實在老虎機是特殊轉輪,在此將特殊輪用 0~8 來代表,方便進遊戲判斷結果WinningResult的呈現方式不同
    int m_FreeCount;
    bool m_FreeMode;
    /// <summary>
    /// Returns the grid itself, not a copy; each spin allocates a new array, so a reference held
    /// from an earlier spin keeps that spin's symbols.
    /// </summary>
    public int[,] GetStopFruit() { return m_FruitResult; }
    public List<HitLine> GetLineResult() { return m_LineResult; }
    public int GetFreeCount() { return m_FreeCount; }
    //============
    public int GetMJWin()
    {
        return m_MjWin;
    }
    /// <summary>
    /// Starts at 5 and is reset to 5 by every non-free spin; machine 8 free spins set it to 0, 1 or
    /// 2.
    /// </summary>
    int m_MjWin = 5;
    public int[,] GetSpFruit()
    {
        return m_SpFruitResult;
    }
    public long GetEarnMoney() { return m_MoneyResult; }
    public bool GetJackPot() { return m_JackPotWin; }

    int m_machine;

    /// <summary>
    /// LoadConfig must finish before any PlaySlot call, since ShuffleFruit and CalculateResult read
    /// the config arrays.
    /// </summary>
    void Start(){
        instance = this;
        LoadConfig();
    }
    /// <summary>
    /// Takes the number of paylines to score (at most 20), the per-line bet, the current jackpot
    /// amount, whether this is a free spin and the machine number. The grid and every result are
    /// computed synchronously inside this call, after the coroutine is started, so they are ready
    /// before the callback runs.
    /// </summary>
    public void PlaySlot(int i_line,int i_bet,long i_jackpot,bool i_freemode,int i_machine, System.Action i_callback)
    {
        m_FreeMode = i_freemode;
        UnityEngine.Debug.Log("遊戲開始,此局是否為免費模式:" + m_FreeMode);
        m_machine = i_machine;
        m_JackPot = i_jackpot;
        ShuffleFruit();
        d_OnGetResult = i_callback;
        StartCoroutine(StartRequire());
        CalculateResult(i_line,i_bet);
    }

    /// <summary>
    /// Waits one second of scaled game time, then invokes whatever d_OnGetResult holds at that
    /// moment; if PlaySlot is called again within that second, both waits call the newer callback.
    /// </summary>
    IEnumerator StartRequire()
    {
        yield return new WaitForSeconds(1);
        if (d_OnGetResult != null)
            d_OnGetResult();
    }

    /// <summary>
    /// Builds m_FruitResult as [reel, row]. Except for machine 0 in free mode, a reel never shows
    /// two Scatters, or two Wilds drawn from its bag: a repeat of a higher row is replaced by
    /// Random.Range(0, 8), an ordinary id from 0 to 7. Machine 0 rerolls only repeated Scatters.
    /// </summary>
    void ShuffleFruit()
    {
        //將所有轉輪內水果LisrShuffle
        for (int i = 0; i < m_FruitBag.Length; i++){
            for (int j = 0; j < m_FruitBag[i].Length; j++){
                // Swaps each position with a random one in the same bag; Random.Range with ints
                // excludes the upper bound, so rnd stays a valid index.
                int rnd = UnityEngine.Random.Range(0, m_FruitBag[i].Length);
                int temp = m_FruitBag[i][j];
                m_FruitBag[i][j] = m_FruitBag[i][rnd];
                m_FruitBag[i][rnd] = temp;
            }
        }
        //產生5*3盤面
        m_FruitResult = new int[5, 3];

        for (int i = 0; i < 5; i++){
            for (int j = 0; j < 3; j++){
                //====照順序(左右,中上下)挑出盤面==== (在免費模式中)
                if (m_FreeMode)
                {
                    if (m_machine == 0)
                    {
                        //Wild是保留在特殊轉輪中,如果上一場老虎機的輪盤上有wild,這一場會變成普通輪盤裡的水果 這就是m_SpFruitResult的用意
                        if (m_SpFruitResult[i, j] == m_Wild)
                        {
                            // Example: a Wild drawn at reel 2, row 1 in one machine-0 free spin is
                            // recorded below, so every later free spin of machine 0 shows Wild
                            // there until a non-free spin clears m_SpFruitResult.
                            m_FruitResult[i, j] = m_Wild;
                            continue;
                        }
                        //依照既有機率隨機挑出 水果
                        m_FruitResult[i, j] = m_FruitBag[i][UnityEngine.Random.Range(0, m_FruitBag[i].Length)];

                        //InGame固定結果 不要一開始就三個Scatter 不然免費遊戲時畫面會與免費back畫面衝突
                        if (j == 1)
                        {
                            // Only Scatter repeats are replaced here; this branch draws Wilds
                            // freely, so a machine-0 reel can hold several.
                            if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                            {
                                // Random.Range(0, 8) yields 0 to 7, so the replacement is never
                                // Scatter, Wild or the id-8 symbol.
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                        }
                        else if (j == 2)
                        {
                            if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                            {
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                            if (m_FruitResult[i, 1] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                            {
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                        }
                        //Sp輪紀錄,每一台機器都有特別輪 WinningResult方便顯示
                        m_SpFruitResult[i, j] = m_FruitResult[i, j];
                    }

                    else if (m_machine == 4)
                    {
                        // Reels 1 and 3 are all Wild during this machine's free spins. Those cells
                        // are not written to m_SpFruitResult, which keeps its earlier values there.
                        if (i == 1 || i == 3)
                        {
                            m_FruitResult[i, j] = m_Wild;
                        }
                        else
                        {
                            m_FruitResult[i, j] = m_FruitBag[i][UnityEngine.Random.Range(0, m_FruitBag[i].Length)];
                            if (j == 1)
                            {
                                if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                            }
                            else if (j == 2)
                            {
                                if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 1] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 1] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                            }
                            //Sp輪紀錄
                            m_SpFruitResult[i, j] = m_FruitResult[i, j];
                        }
                    }
                    else if (m_machine == 7)
                    {
                        // Reel 2 is all Wild; its cells are not recorded in m_SpFruitResult.
                        if (i == 2)
                        {
                            m_FruitResult[i, j] = m_Wild;
                        }
                        else
                        {
                            m_FruitResult[i, j] = m_FruitBag[i][UnityEngine.Random.Range(0, m_FruitBag[i].Length)];
                            if (j == 1)
                            {
                                if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                            }
                            else if (j == 2)
                            {
                                if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 1] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 1] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                            }
                            //Sp輪紀錄
                            m_SpFruitResult[i, j] = m_FruitResult[i, j];
                        }
                    }
                    else if (m_machine == 9)
                    {
                        // Reels 0, 2 and 4 are all Wild; their cells are not recorded in
                        // m_SpFruitResult.
                        if (i == 0 || i == 2 || i == 4)
                        {
                            m_FruitResult[i, j] = m_Wild;
                        }
                        else
                        {
                            m_FruitResult[i, j] = m_FruitBag[i][UnityEngine.Random.Range(0, m_FruitBag[i].Length)];
                            if (j == 1)
                            {
                                if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                            }
                            else if (j == 2)
                            {
                                if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 1] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                                if (m_FruitResult[i, 1] == m_Wild && m_FruitResult[i, j] == m_Wild)
                                {
                                    m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                                }
                            }
                            //Sp輪紀錄
                            m_SpFruitResult[i, j] = m_FruitResult[i, j];
                        }
                    }
                    else if (m_machine == 1 || m_machine == 2 || m_machine == 3 || m_machine == 5 || m_machine == 6 || m_machine == 8)
                    {
                        //依照既有機率隨機挑出 水果
                        m_FruitResult[i, j] = m_FruitBag[i][UnityEngine.Random.Range(0, m_FruitBag[i].Length)];

                        //InGame固定結果 不要一開始就三個Scatter 不然免費遊戲時畫面會與免費back畫面衝突
                        if (j == 1)
                        {
                            if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                            {
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                            if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                            {
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                        }
                        else if (j == 2)
                        {
                            if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                            {
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                            if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                            {
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                            if (m_FruitResult[i, 1] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                            {
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                            if (m_FruitResult[i, 1] == m_Wild && m_FruitResult[i, j] == m_Wild)
                            {
                                m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                            }
                        }
                        //Sp輪紀錄
                        m_SpFruitResult[i, j] = m_FruitResult[i, j];
                    }

                    
                }
                else
                {
                    //依照既有機率隨機挑出 水果
                    m_FruitResult[i, j] = m_FruitBag[i][UnityEngine.Random.Range(0, m_FruitBag[i].Length)];
                    // Outside free mode the carried cells are cleared, which ends any machine-0
                    // sticky Wilds.
                    m_SpFruitResult[i, j] = 0;
                    //InGame固定結果 不要一開始就三個Scatter 不然免費遊戲時畫面會與免費back畫面衝突
                    if (j == 1 && !m_FreeMode)
                    {
                        if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                        {
                            m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                        }
                        if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                        {
                            m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                        }
                    }
                    else if (j == 2 && !m_FreeMode)
                    {
                        if (m_FruitResult[i, 0] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                        {
                            m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                        }
                        if (m_FruitResult[i, 0] == m_Wild && m_FruitResult[i, j] == m_Wild)
                        {
                            m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                        }
                        if (m_FruitResult[i, 1] == m_Scatter && m_FruitResult[i, j] == m_Scatter)
                        {
                            m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                        }
                        if (m_FruitResult[i, 1] == m_Wild && m_FruitResult[i, j] == m_Wild)
                        {
                            m_FruitResult[i, j] = UnityEngine.Random.Range(0, 8);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// i_line must not exceed the 20 rows of m_PayLineConfig. Line pays, the jackpot and scatter
    /// pays are added in that order, and the machine-2 free-mode multiplier is applied after them,
    /// so it scales all three.
    /// </summary>
    void CalculateResult(int i_line,int i_bet){
        m_JackPotWin = false;
        m_MoneyResult = 0;
        m_LineResult = new List<HitLine>();

        //-------------------------------------------------
        //---一條一條計算獎金----

        for (int l = 0; l < i_line; l++)
        {
            int[] currentLine = new int[5];

            //為該線條取得盤面結果
            for (int i = 0; i < 5; i++)
            {
                // The payline's stored row for reel i picks which of that reel's three cells joins
                // the line.
                currentLine[i] = m_FruitResult[i, m_PayLineConfig[l, i]];
            }

            //試著取得該線獎金
            HitLine hitLine = GetHitLine(l, currentLine);
            float odds = GetOdds(hitLine.Fruit, hitLine.HitCount);

            if (odds > 0)
            {
                // The product is truncated: odds 2.5 at a bet of 3 adds 7.
                m_MoneyResult += (long)(odds * i_bet);
                m_LineResult.Add(hitLine);
            }

            //---大疊哥擊鼓贏鼓結果轉換---
            if (hitLine.Fruit == m_Wild && !m_JackPotWin)
            {
                // GetHitLine returns Wild as the line symbol only when all five cells are Wild;
                // the jackpot is added once per spin however many lines qualify.
                m_MoneyResult += m_JackPot;
                m_JackPotWin = true;
                // The winning-line list is cut to this line, but money from earlier lines stays in
                // the total, and later winning lines are still appended.
                m_LineResult.Clear();
                m_LineResult.Add(hitLine);
            }
        }

        //----Earn 3 or more Free Game

        int scatters = 0;
        // Because of the per-reel limit in ShuffleFruit no reel holds more than one Scatter, so
        // the count is 0 to 5.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (m_FruitResult[i, j] == m_Scatter)
                {
                    scatters += 1;
                }
            }
        }

        m_FreeCount = CheckFreeCount(scatters);
        if (scatters == 3)
        {
            // Example: 3 Scatters with 20 lines at a bet of 10 adds 10 × 20 × 2 = 400.
            m_MoneyResult += i_bet * i_line * 2;
            print("取得總下注2倍金額,總獎金:" + m_MoneyResult);
        }
        else if (scatters == 4)
        {
            m_MoneyResult += i_bet * i_line * 10;
            print("取得總下注10倍金額,總獎金:" + m_MoneyResult);
        }
        else if (scatters >= 5)
        {
            m_MoneyResult += i_bet * i_line * 50;
            print("取得總下注50倍金額,總獎金:" + m_MoneyResult);
        }

        //----Free Game BaoJi Value
        if(m_FreeMode)
        {
            // Each cell on the whole grid holding symbol 0 or 1 adds one total bet: four such
            // cells at 20 lines and bet 10 add 800.
            if(m_machine == 1)
            {
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (m_FruitResult[i, j] == 0 || m_FruitResult[i, j] == 1)
                        {
                            m_MoneyResult += i_bet * i_line;
                        }
                    }
                }
            }
            else if (m_machine == 2)
            {
                if(m_MoneyResult > 0)
                {
                    // Multiplies everything won so far this spin by 10, including any jackpot and
                    // scatter pay.
                    m_MoneyResult = m_MoneyResult * 10;
                }
            }
            else if (m_machine == 5)
            {
                if(scatters > 0)
                {
                    // Adds ten total bets per Scatter on the grid, on top of the scatter pay
                    // above.
                    m_MoneyResult += scatters * i_line * i_bet * 10;
                }
            }
            else if (m_machine == 8)
            {
                // Every line with five of symbol 0, 1 or 2, wilds counting, adds 50 times the
                // total bet. m_MjWin keeps the last such symbol and is not reset when none
                // hits. The check 5 - HitCount <= 0 holds only at five hits.
                for (int l = 0; l < i_line; l++)
                {
                    int[] currentLine = new int[5];

                    //為該線條取得盤面結果
                    for (int i = 0; i < 5; i++)
                    {
                        currentLine[i] = m_FruitResult[i, m_PayLineConfig[l, i]];
                    }
                    HitLine hitLine = GetHitLine(l, currentLine);
                    
                    if(hitLine.Fruit == 0 && 5 - hitLine.HitCount <= 0)
                    {
                        m_MjWin = 0;
                        m_MoneyResult += i_bet * i_line * 50;
                    }
                    else if(hitLine.Fruit == 1 && 5 - hitLine.HitCount <= 0)
                    {
                        m_MjWin = 1;
                        m_MoneyResult += i_bet * i_line * 50;
                    }
                    else if(hitLine.Fruit == 2 && 5 - hitLine.HitCount <= 0)
                    {
                        m_MjWin = 2;
                        m_MoneyResult += i_bet * i_line * 50;
                    }
                }
            }
        }
        else
        {
            m_MjWin = 5;
        }
        

        //Local Profile Update TopPoint
        long topPoint = ZallaDexLogin.GameServer.playerStats["topPoint"].AsLong;
        // Compares this spin's total alone with the player's stored topPoint and, if larger, asks
        // the game server to set topPoint to it; UpdateTopPoint runs when the reply comes.
        if (topPoint < (m_MoneyResult))
        {
            ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.set, "topPoint", m_MoneyResult), UpdateTopPoint);
        }

    }

    /// <summary>
    /// Ignores err and message and prints the topPoint value from the local player stats.
    /// </summary>
    void UpdateTopPoint(string err, string message)
    {
        print("你的最大贏取已經更新為: " + (string)ZallaDexLogin.GameServer.playerStats["topPoint"]);
    }

    /// <summary>
    /// Reads everything under slots.Classic in the "slot" text asset. Each reel's bag repeats a
    /// symbol id as many times as its count, so ShuffleFruit draws a symbol with probability count
    /// over bag size: counts Comm1 3 and Wild 1 give bag [0, 0, 0, 10] and a one-in-four Wild.
    /// </summary>
    void LoadConfig()
    {
        string slotText = (Resources.Load("slot") as TextAsset).text;
        JSONClass jsonClass = JSONNode.Parse(slotText) as JSONClass;

        //讀取Payline,只有20條Payline
        m_PayLineConfig = new int[20, 5];
        // Exactly 20 paylines of 5 rows are read; each value must be 0 to 2 to index the grid
        // rows.
        for (int i = 0; i < 20; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                m_PayLineConfig[i, j] = jsonClass["slots"]["Classic"]["payLine"][i][j].AsInt;
            }
        }

        //讀取payTable
        m_PayTableConfig = new float[11][];
        // A payTable entry like [50, 10, 2] pays 50 for five in a row, 10 for four and 2 for
        // three; shorter hit counts fall outside the array and pay 0 in GetOdds.
        for (int i = 0; i < m_FruitName.Length; i++)
        {
            m_PayTableConfig[i] = new float[jsonClass["slots"]["Classic"]["payTable"][m_FruitName[i]].Count];
            for (int j = 0; j < m_PayTableConfig[i].Length; j++)
            {
                m_PayTableConfig[i][j] = jsonClass["slots"]["Classic"]["payTable"][m_FruitName[i]][j].AsFloat;
            }
        }

        //讀取轉輪水果配置
        m_FruitBag = new int[5][];
        for (int i = 0; i < 5; i++)
        {
            List<int> bag = new List<int>();

            for (int j = 0; j < m_FruitName.Length; j++)
            {
                int count = jsonClass["slots"]["Classic"]["reels"][i][m_FruitName[j]].AsInt;
                for (int k = 0; k < count; k++)
                {
                    bag.Add(j);
                }

                // The array is rebuilt after every symbol, so the assignment after the last symbol
                // holds the full bag.
                m_FruitBag[i] = bag.ToArray();
            }
        }

        //讀取scatterFree
        m_ScatterConfig = new int[jsonClass["slots"]["Classic"]["scatterFree"].Count];
        // Stored as listed, so entry 0 is the free-spin count for five Scatters.
        for (int j = 0; j < m_ScatterConfig.Length; j++)
        {
            m_ScatterConfig[j] = jsonClass["slots"]["Classic"]["scatterFree"][j].AsInt;
        }
    }

    /// <summary>
    /// 計算該排有無連成線條
    /// </summary>
    /// <returns>回傳線條資訊</returns>
    /// <param name="i_lineIdx">Line index.</param>
    /// <param name="i_fruitList">Fruit list.</param>
    public HitLine GetHitLine(int i_lineIdx, int[] i_fruitList){
        // The line symbol is the first non-Wild cell from the left, or Wild if all five are Wild.
        // HitCount is the length of the leading run of that symbol or Wild: [Wild, 3, 3, Wild, 5]
        // gives symbol 3 and HitCount 4.
        HitLine hitLine = new HitLine();
        hitLine.LineIdx = i_lineIdx;
        hitLine.Fruit = i_fruitList[0];
        hitLine.HitCount = 0;
        //初始化該排為第一個水果
        for (int i = 0; i < i_fruitList.Length; i++)
        {
            if (i_fruitList[i] != m_Wild)
            {
                hitLine.Fruit = i_fruitList[i];
                break;
            }
        }
        //讀取相同水果連線
        if (hitLine.Fruit <= m_MaxComm)
        {
            // The run must start at reel 0 and stops at the first other symbol, so [3, 5, 3, 3, 3]
            // counts 1.
            for (int i = 0; i < i_fruitList.Length; i++)
            {
                if (i_fruitList[i] == hitLine.Fruit || i_fruitList[i] == m_Wild)
                {
                    hitLine.HitCount = i + 1;
                }
                else
                {
                    break;
                }
            }
        }
        else if (hitLine.Fruit == m_Wild)
        {
            // An all-Wild line counts all five; a line whose first non-Wild is a Scatter keeps
            // HitCount 0.
            hitLine.HitCount = i_fruitList.Length;
        }

        return hitLine;
    }

    /// <summary>
    /// The index is 5 minus hits, so five hits read entry 0; any count that maps past the end of
    /// the symbol's table, such as 0 hits on a short table, pays 0.
    /// </summary>
    float GetOdds(int i_fruit, int i_hitCount)
    {
        if (i_hitCount > 5 || 5 - i_hitCount >= m_PayTableConfig[i_fruit].Length)
        {
            return 0;
        }else
        {
            return m_PayTableConfig[i_fruit][5 - i_hitCount];
        }
    }

    /// <summary>
    /// Caps the count at 5 and reads m_ScatterConfig[5 - count]: with scatterFree [15, 10, 5],
    /// three Scatters give 5 free spins and two give 0 because index 3 is past the end.
    /// </summary>
    int CheckFreeCount(int i_ScatterCount)
    {
        print("全部轉盤中Scatter有:" + i_ScatterCount + "個");
        if (i_ScatterCount > 5)
        {
            i_ScatterCount = 5;
        }
        if (5 - i_ScatterCount >= m_ScatterConfig.Length)
        {
            return 0;
        }else
        {
            return m_ScatterConfig[5 - i_ScatterCount];
        }
    }
}
