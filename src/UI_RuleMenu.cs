/*
 * Rules screen that hides every page object, writes payout amounts scaled by the current bet into
 * labels, and then shows the pages for one machine. m_PageC needs at least ten labels, and each
 * page array needs an entry at index i_mId.
 */
using UnityEngine;

public class UI_RuleMenu : UI_FloatMenu 
{
	public GameObject[] m_PageA;
	public GameObject[] m_PageB;
	public UILabel[] m_PageC;
    public GameObject[] m_PageD;

    public void OpenUI(int i_mId,int i_bet,long i_totalbet)
	{
		base.OpenUI();
		for(int i = 0;i < m_PageA.Length;i++)
		{
			GoUtil.SetActive(m_PageA,false);
		}
		for(int i = 0;i < m_PageB.Length;i++)
		{
			GoUtil.SetActive(m_PageB,false);
		}
        for (int i = 0; i < m_PageD.Length; i++)
        {
            GoUtil.SetActive(m_PageD, false);
        }
        // Label 9 scales the total bet. A total of 1000 gives $ 2,000, $ 10,000 and $ 50,000, one
        // per line, because N0 adds thousands separators and drops decimals.
        m_PageC[9].text = "$ " + (i_totalbet*2).ToString("N0") + "\n$ " + (i_totalbet*10).ToString("N0") + "\n$ " + (i_totalbet*50).ToString("N0");
        m_PageC[0].text = "$ " + (i_bet*3).ToString("N0")+"\n$ " + (i_bet*30).ToString("N0")+"\n$ " + (i_bet*90).ToString("N0")+"\n$ " + (i_bet*300).ToString("N0");
		// Fractional multipliers are floored: a bet of 5 gives 7.5, which is shown as $ 7.
		m_PageC[1].text = "$ " + Mathf.Floor(i_bet*1.5f).ToString("N0")+"\n$ " + (i_bet*15).ToString("N0")+"\n$ " + (i_bet*45).ToString("N0")+"\n$ " + (i_bet*150).ToString("N0");
		m_PageC[2].text = "$ " + Mathf.Floor(i_bet*1.2f).ToString("N0")+"\n$ " + (i_bet*12).ToString("N0")+"\n$ " + (i_bet*36).ToString("N0")+"\n$ " + (i_bet*120).ToString("N0");
		m_PageC[3].text = "$ " + (i_bet*1).ToString("N0")+"\n$ " + (i_bet*10).ToString("N0")+"\n$ " + (i_bet*30).ToString("N0")+"\n$ " + (i_bet*100).ToString("N0");
		m_PageC[4].text = "$ " + (i_bet*8).ToString("N0")+"\n$ " + (i_bet*24).ToString("N0")+"\n$ " + (i_bet*80).ToString("N0");
		m_PageC[5].text = "$ " + (i_bet*5).ToString("N0")+"\n$ " + (i_bet*15).ToString("N0")+"\n$ " + (i_bet*50).ToString("N0");
		m_PageC[6].text = "$ " + (i_bet*4).ToString("N0")+"\n$ " + (i_bet*12).ToString("N0")+"\n$ " + (i_bet*40).ToString("N0");
		m_PageC[7].text = "$ " + (i_bet*3).ToString("N0")+"\n$ " + (i_bet*9).ToString("N0")+"\n$ " + (i_bet*30).ToString("N0");
		m_PageC[8].text = "$ " + (i_bet*2).ToString("N0")+"\n$ " + (i_bet*6).ToString("N0")+"\n$ " + (i_bet*20).ToString("N0");
        // These pages are shown last, after all pages were hidden, so only the chosen machine's
        // pages remain visible.
        m_PageA[i_mId].SetActive(true);
        m_PageB[i_mId].SetActive(true);
        m_PageD[i_mId].SetActive(true);
    }
}
