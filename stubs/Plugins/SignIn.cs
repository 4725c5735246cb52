// Stand-in for the sign-in SDK (the games service wrapper), not the SDK: there is no account
// here, so sign-in always fails and the leaderboard is not shown.
using System;
using UnityEngine;

public static class GooglePlayCenterWrapper
{
#pragma warning disable CS0067 // no account here, so sign-in never succeeds
    public static event Action onSignInSucceededEvent;
#pragma warning restore CS0067
    public static event Action onSignInFailedEvent;

    public static void beginSignIn()
    {
        Engine.Print("[sign-in] no account here: sign-in failed");
        onSignInFailedEvent?.Invoke();
    }

    public static void showLeaderboard(string id) => Engine.Print("[sign-in] leaderboard " + id + " needs a signed-in player");
}
