/*
 * Defines the red fireball projectile type, with scaling factors taken as a tenth of the current
 * scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
namespace WindowsGame1
{
    public class RedFireball:projectile
    {
        private static AnimatedTexture projectile1 = new AnimatedTexture();
        public RedFireball()
        {
            pname = "redfireball";
            scalingXfactor = (int)(scaleX * .1);
            scalingYfactor = (int)(scaleY * .1);
            // Current damage is reset from the recorded original, and scaleX is recorded as both
            // original sizes.
            projectile_damage = old_damage;
            old_ScaleX = old_ScaleY = scaleX;
        }
    }
}
