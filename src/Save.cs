/*
 * Holds the serializable player record: check-in counters and dates, the jinbi balance, equipped
 * indices, fixed-size owned-id arrays sized for seven characters and nineteen weapons, and two
 * audio toggles.
 */
using System;


[Serializable]
public class Save
{
    public string name;
    public int TotalCheckInDays;
    public string TodayDate;
    public int ConsecutiveCheckInDays;
    public int ClaimedRewardCount;
    public int MakeupSignCount;
    public string LastClaimDate;
    public int jinbi;
    public int SelectedIndex;
    public int SelectedWeaponIndex;
    public int SelectedCharacterIndex;
    public int SelectedAvatarIndex;
    public bool[] SignInStatus=new bool[7];
    public int[] OwnedTaskIds=new int[9];
    public int[] OwnedWeaponIds=new int[19];
    public int[] OwnedCharacterIds=new int[7];
    public bool BackgroundMusicOn = true;
    public bool SoundEffectsOn = true;
}
