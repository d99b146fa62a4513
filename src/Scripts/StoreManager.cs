/*
 * Holds settings, game records and team data, loading all three through RWData when constructed
 * and writing them back on Save.
 */
using UnityEngine;

/// <summary>
/// 설정, 게임 기록, 팀 데이터의 로드/저장 관리
/// </summary>
public class StoreManager
{
    public SettingData settingData;
    public GameDataList gameDataList;
    public MyTeamData myTeamData;

    public StoreManager()
    {
        LoadData();
    }

    public void Save()
    {
        myTeamData.Save(MyTeamData.prefsKey);
        settingData.Save(SettingData.prefsKey);
        gameDataList.Save(GameDataList.prefsKey);
        // PlayerPrefs.Save flushes to disk, after each object has saved under its own key.
        SaveFlush();
    }

    private void LoadData()
    {
        settingData = RWData.Load<SettingData>(SettingData.prefsKey);
        gameDataList = RWData.Load<GameDataList>(GameDataList.prefsKey);
        myTeamData = RWData.Load<MyTeamData>(MyTeamData.prefsKey);
    }

    private void SaveFlush()
    {
        PlayerPrefs.Save();
    }

    
}
