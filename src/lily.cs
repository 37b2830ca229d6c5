/*
 * Declares lily as a player subclass whose empty constructor adds nothing to the base type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;








namespace WindowsGame1
{
    class lily : player
    {
        public lily()
        {

        }


    }
}
