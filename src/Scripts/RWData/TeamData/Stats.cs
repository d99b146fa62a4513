/*
 * Holds named integer counters in a string-keyed dictionary. EStats keys are stored under their
 * enum name, so the EStats and string overloads reach the same counter when the string matches
 * that name. Missing counters read as 0, and AddTo treats them as 0 before adding.
 */
using System.Collections.Generic;
/// <summary>
/// Stats情報を保持する。
/// 統計管理　playerやteam、試合単位
/// </summary>
public class Stats
{
	//試合結果
	public Dictionary<string, int> Items = new Dictionary<string, int>();
	
	public Stats(){}
	
	/// <summary>
	///　統計データの加算
	/// </summary>
	public void AddTo(EStats key, int value)
	{
		int num;
		if(Items.TryGetValue(key.ToString() ,out num)){
			num += value;
			this.Set(key, num);
		}else{
			this.Set(key, value);
		}
	}
	
	/// <summary>
	///　統計データの加算
	/// </summary>
	public void AddTo(string key, int value)
	{
		int num;
		if(Items.TryGetValue(key,out num)){
			num += value;
			this.Set(key, num);
		}else{
			this.Set(key, value);
		}
	}
	
	/// <summary>
	///　統計データの取得
	/// </summary>
	public int Get(EStats key)
	{
		int num = 0;
		if(Items.TryGetValue(key.ToString(),out num)){
			return num;
		}
		return 0;
	}
	
	/// <summary>
	///　統計データの取得
	/// </summary>
	public int Get(string key)
	{
		int num = 0;
		if(Items.TryGetValue(key,out num)){
			return num;
		}
		return 0;
	}
	
	/// <summary>
	///　統計データの設定
	/// </summary>
	public void Set(EStats key, int value)
	{
		// Both branches end with the key mapped to value; calling Add alone would throw on an
		// existing key.
		if(Items.ContainsKey(key.ToString())){
			Items[key.ToString()] = value;
		}else{
			Items.Add(key.ToString(), value);
		}
	}
	
	/// <summary>
	///　統計データの設定
	/// </summary>
	public void Set(string key, int value)
	{
		if(Items.ContainsKey(key.ToString())){
			Items[key] = value;
		}else{
			Items.Add(key, value);
		}
	}
}
