/*
 * Defines the flameball projectile type. It fills in its name, stats and size, and derives its
 * scaling factors from that size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
namespace WindowsGame1
{
    class flameball:projectile
    {
        private static AnimatedTexture projectile1 = new AnimatedTexture();
        
        public flameball()
        {
            pname = "flameball";
            // The scaling factors are a tenth of the size, truncated, so any size below 10 gives
            // 0.
            scalingXfactor = (int)(scaleX * .1);
            scalingYfactor = (int)(scaleY * .1);
        }
        /// <summary>
        /// Current damage and size are copied into old_damage and old_ScaleX/old_ScaleY so the
        /// starting values are kept alongside the ones that change.
        /// </summary>
        public flameball( string name,
            float speed,
            int push,
            int damage,
            int consumption,
            int size,
            ProjectileType type,
            int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            scaleX = old_ScaleX = size;
            scaleY = old_ScaleY = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * .1);
            scalingYfactor = (int)(scaleY * .1);

        }


    }
}
