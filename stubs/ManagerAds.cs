// Stand-in for the ads manager that the casual HUD calls: a rewarded video is always available
// and reports itself watched at once. No ad is shown.
using System;

public class ManagerAds
{
    public static ManagerAds Ins = new ManagerAds();

    public bool IsRewardVideoAvailable() => true;

    public void ShowRewardedVideo(Action<bool> callback) => callback(true);
}
