// Stand-in for the Firebase Auth SDK (Firebase.Auth): a local sign-in from a Play Games credential.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Auth;

public class Credential
{
    internal Credential(string provider, string token)
    {
        Provider = provider;
        Token = token;
    }

    public string Provider { get; }
    public string Token { get; }
}

public static class PlayGamesAuthProvider
{
    public static Credential GetCredential(string serverAuthCode) => new Credential("playgames.google.com", serverAuthCode);
}

public sealed class FirebaseUser
{
    internal FirebaseUser(string displayName, string userId)
    {
        DisplayName = displayName;
        UserId = userId;
    }

    public string DisplayName { get; }
    public string UserId { get; }
}

public sealed class FirebaseAuth
{
    static FirebaseAuth instance;

    static FirebaseAuth()
    {
        Engine.resetting += () => instance = null;
    }

    public static FirebaseAuth DefaultInstance => instance ?? (instance = new FirebaseAuth());

    public FirebaseUser CurrentUser { get; private set; }

    // Completes at once: signs in a local user whose id comes from the credential's token.
    public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
    {
        if (credential == null)
        {
            return Task.FromException<FirebaseUser>(new ArgumentNullException(nameof(credential)));
        }
        CurrentUser = new FirebaseUser("LocalPlayer", "local-" + credential.Token);
        return Task.FromResult(CurrentUser);
    }

    public void SignOut() => CurrentUser = null;
}
