/*
 * Keeps one Stats object per key. Int keys are turned into their decimal string, so the int and
 * string overloads share one entry: 7 and "7" address the same Stats. AddTo reads the current
 * value and writes the sum back through Set, Set creates a Stats entry on first use, and Get never
 * inserts anything.
 */
using System.Collections.Generic;
/// <summary>
/// ゲームの試合結果ログのクラス
/// </summary>
public class DictionaryOfStats
{
	public Dictionary<string,Stats> Items = new Dictionary<string, Stats>();
	
	public DictionaryOfStats(){}

	public void AddTo(int key, EStats statKey, int valueToAdd)
	{
		Stats stats;
		if(Items.TryGetValue(key.ToString(),out stats))
		{
			// Stats.Get gives 0 for a stat not yet recorded, so adding a new stat to an existing
			// key starts from 0.
			int num = stats.Get(statKey);
			this.Set(key, statKey, num + valueToAdd);
		}
		else
		{
			this.Set(key, statKey, valueToAdd);
		}
	}

	public void AddTo(string key, EStats statKey, int valueToAdd)
	{
		Stats stats;
		if(Items.TryGetValue(key,out stats))
		{
			int num = stats.Get(statKey);
			this.Set(key, statKey, num + valueToAdd);
		}
		else
		{
			this.Set(key, statKey, valueToAdd);
		}
	}

	public void AddTo(string key, string statKey, int valueToAdd)
	{
		Stats stats;
		if(Items.TryGetValue(key,out stats))
		{
			int num = stats.Get(statKey);
			this.Set(key, statKey, num + valueToAdd);
		}
		else
		{
			this.Set(key, statKey, valueToAdd);
		}
	}

	public int Get(int key1, EStats statKey)
	{
		Stats stats;
		string playerKey = key1.ToString ();
		if(Items.TryGetValue(playerKey ,out stats))
		{
			return stats.Get(statKey);
		}
		// An unknown key reads as 0 instead of throwing.
		return 0;
	}

	public int Get(string key, EStats statKey)
	{
		Stats stats;
		if(Items.TryGetValue(key,out stats))
		{
			return stats.Get(statKey);
		}
		return 0;
	}

	public int Get(string key, string statKey)
	{
		Stats stats;
		if(Items.TryGetValue(key,out stats))
		{
			return stats.Get(statKey);
		}
		return 0;
	}

	public void Set(string key, EStats statKey, int statValue)
	{
		Stats stats;
		if(Items.TryGetValue(key,out stats))
		{
			stats.Set(statKey, statValue);
		}
		else
		{
			// Only Set creates entries, so a key first appears when something is stored for it.
			stats = new Stats();
			stats.Set(statKey, statValue);
			Items.Add(key, stats);
		}
	}

	public void Set(string key, string statKey, int statValue)
	{
		Stats stats;
		if(Items.TryGetValue(key,out stats))
		{
			stats.Set(statKey, statValue);
		}
		else
		{
			stats = new Stats();
			stats.Set(statKey, statValue);
			Items.Add(key, stats);
		}
	}

	public void Set(int key1, EStats statKey, int statValue)
	{
		Stats stats;
		string keyStr = key1.ToString();
		if(Items.TryGetValue(keyStr ,out stats))
		{
			stats.Set(statKey, statValue);
		}
		else
		{
			stats = new Stats();
			stats.Set(statKey, statValue);
			Items.Add(keyStr, stats);
		}
	}
}
