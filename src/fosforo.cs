/*
 * Declares a player subtype that adds no members of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.Xml.Serialization;

namespace WindowsGame1
{
    public class fosforo : player
    {
        public fosforo()
        {
            
        }

    }
}
