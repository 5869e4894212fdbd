/*
 * Checks that a player name saved through UserData survives a PlayerPrefs save and reload.
 */
using UnityEngine;
using Xunit;

public class UserDataTests
{
    [Fact]
    public void PlayerNameOutlivesAReloadOfThePrefsFile()
    {
        HostRun.InProcess();
        UserData.SetPlayerDataString(DataString.PlayerName, "Ann");
        UserData.SaveData();
        PlayerPrefs.Save();
        PlayerPrefs.Reload();
        // Blanking the name first means the assert passes only if LoadData restores "Ann".
        UserData.SetPlayerDataString(DataString.PlayerName, "");
        UserData.LoadData();
        Assert.Equal("Ann", UserData.GetPlayerDataString(UserData.PlayerSelected, DataString.PlayerName));
    }
}
