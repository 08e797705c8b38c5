/*
 * Wraps a signed-in gamer, marks their presence as at the menu, and fetches their profile
 * asynchronously. Each Update starts one request only while no profile is held and none is
 * pending.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace RalneDor.BelrenexTrc
{
    public class BelrenexGamer
    {
        public SignedInGamer Gamer;
        public GamerProfile Profile;
        private IAsyncResult asyncResult;

        public BelrenexGamer(SignedInGamer gamer)
        {
            Gamer = gamer;

            gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
            gamer.Presence.PresenceValue = 0;
        }


        public void Update()
        {
            if ((Profile == null) && (asyncResult == null))
            {
                // Storing the IAsyncResult marks a request as in flight, so later Update calls
                // start no second one until the callback clears the field.
                asyncResult = Gamer.BeginGetProfile(new AsyncCallback(BeginGetProfile_Callback), null);
            }
        }



        public void SignedOut(SignedInGamer gamer)
        {
        }



        private void BeginGetProfile_Callback(IAsyncResult ar)
        {
            try
            {
                Profile = Gamer.EndGetProfile(ar);
            }
            catch (Exception)
            {
                // A failed request leaves Profile null, so Update asks again.
            }
            asyncResult = null;
        }
    }
}
