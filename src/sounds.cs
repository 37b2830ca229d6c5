/*
 * Holds a sound-played flag and two hook methods, OnStarting and UpdateSounds, both of which have
 * empty bodies and do nothing when called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


 

namespace WindowsGame1
{
     

    class sounds
    {

        public void OnStarting()
        {

        }

        public void UpdateSounds()
        {

        }

        public bool m_SoundPlayed = false;
    }
}
