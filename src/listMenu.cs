/*
 * A list of menu elements that forwards each update and draw call to every element in order,
 * passing each one the same arguments.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace WindowsGame1
{
    public class listMenu : List<menu_element>
    {
        /// <summary>
        /// SetSelection stores this flag; Draw takes its own sel argument rather than reading it.
        /// </summary>
        public bool selecting = false;

        public void Update(ref GameTime gt, int val)
        {
            foreach (menu_element m in this)
            {
                m.Update(val, ref gt);
            }
        }

        public void Draw(SpriteFont sf, ref SpriteBatch sb, float f_size, bool sel)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].Draw(sf, ref sb, f_size, sel);
            }
        }

        public void SetSelection(bool sel_state)
        {
            selecting = sel_state;
        }

    }//end of list class

}//end of namespace
