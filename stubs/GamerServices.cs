// Stand-in for Xbox LIVE's GamerServices (Microsoft.Xna.Framework.GamerServices): the guide, sign-in and
// marketplace services, which MonoGame does not have. ShowSignIn signs in one local profile; the game is a
// trial (unpaid) whatever SimulateTrialMode says, and only a test's own call to SetPaidForTest changes that;
// ShowMarketplace buys nothing. The keyboard dialog completes with the default text it was given, and the
// storage selector hands back a StorageDevice.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class GamerPrivilegeException : Exception { }

    public class SignedInGamer
    {
        public static readonly List<SignedInGamer> SignedInGamers = new List<SignedInGamer>();
        public string Gamertag;
        public PlayerIndex PlayerIndex;
    }

    public static class Guide
    {
        static bool paid;
        public static bool SimulateTrialMode;
        public static bool IsTrialMode { get { return !paid; } }
        public static bool IsVisible { get { return false; } }

        internal static void SetPaidForTest(bool isPaid) { paid = isPaid; }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (SignedInGamer.SignedInGamers.Count == 0)
                SignedInGamer.SignedInGamers.Add(new SignedInGamer { Gamertag = Environment.UserName, PlayerIndex = PlayerIndex.One });
        }

        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            return Complete(Task.FromResult(defaultText), callback);
        }

        public static string EndShowKeyboardInput(IAsyncResult result) { return ((Task<string>)result).Result; }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Complete(Task.FromResult(new StorageDevice()), callback);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result) { return ((Task<StorageDevice>)result).Result; }

        static IAsyncResult Complete(IAsyncResult result, AsyncCallback callback)
        {
            if (callback != null)
                callback(result);
            return result;
        }
    }
}
