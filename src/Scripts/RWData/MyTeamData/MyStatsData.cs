using UnityEngine;
/// <summary>
/// スタッツのデータ
/// </summary>
public class MyStatsData
{
	public int[] allGame = new int[5];//合計の試合数		0:試合数	1:勝利数 2:本塁打	3:打率：split1	
	public int[] season = new int[5];//シーズンの試合数
	public int[] cup = new int[5];//カップ戦の試合数
	public int[] quickGame = new int[5];//クイックゲームの試合数
	public DictionaryOfStats playerStats = new DictionaryOfStats();//選手の成績
	public Stats team = new Stats();//チームの成績
	
	public MyStatsData(){}

	public string GetStatsByArry(int[] arry,ETeamStats stats)
	{
		//負け数であれば、差
		if(stats == ETeamStats.Losses)
		{
			return (arry[0] - arry[1]).ToString();
		}
		//勝率
		else if(stats == ETeamStats.PCT)
		{
			float a;
			if(arry[0] == 0)
			{
				a = 1.0f;
			}
			else
			{
				a = ((float)arry[1]) / ((float)arry[0]);
			}
			return string.Format ("{0:#.000}", a);
		}
		//その他
		else
		{
			return arry[(int)stats].ToString(); 
		}
	}
}
