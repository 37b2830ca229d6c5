/*
 * Holds the state of one level object derived from gobjects: a name, a three-value state, a sound
 * cue, a sprite, visibility, fired and hit flags and an explosion animation. It defines no
 * behaviour beyond an empty constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame1
{
    class levelObject : gobjects
    {
        private string lobject_name;
        public paction lobject_state;
        private Cue lobject_sound;
        private Texture2D lo_sprite;
        private bool IsVisible = false;
        public bool fired = false;
        public bool hit = false;

        private AnimatedTexture exploding = new AnimatedTexture();

        //Empty constructor
        public levelObject() { }
        /// <summary>
        /// States a level object can be in, from live through impact to dead.
        /// </summary>
        public enum paction
        {
            live,
            impact,
            dead
        }
    }
}
