/*
 * Represents one entry of a text menu: a string at a screen position, optionally backed by a
 * shared strip texture and centred on the back buffer. Each frame, Update marks the entry selected
 * when the current choice equals its index and accumulates elapsed milliseconds. Draw then uses
 * that count to blink the selected text. Draw picks colour, scale and position from the selected,
 * active and HasTexture flags. Update never changes a label's selected flag, so it keeps whatever
 * value it had.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    public class menu_element
    {
        public string text = "";
        public bool label = false, active = true;
        public int index = 0, x = 0, y = 0;
        public int milliseconds = 0;
        public bool selected = false;
        public Color foreColor = Color.White;
        public Color selectedColor = Color.Lime;
        /// <summary>
        /// Static, so all elements share one texture; each texture-loading constructor loads it
        /// again into this same field.
        /// </summary>
        public static Texture2D myMenuText;
        public bool HasTexture = false;

        #region Constructors
        public menu_element() { }

        public menu_element(string labelText, int x, int y, bool isLabel)
        {
            this.x = x;
            this.y = y;
            text = labelText;
            label = isLabel;
        }

        public menu_element(int num, int x, int y, bool isLabel)
        {
            this.x = x;
            this.y = y;
            index = num;
            text = num.ToString();
            label = isLabel;
        }

        public menu_element(int num, int x, int y, bool isLabel, Color new_Color, ref ContentManager content, GraphicsDevice g)
        {
            this.x = x;
            this.y = y;
            index = num;
            text = num.ToString();
            label = isLabel;

            foreColor = new_Color;
            myMenuText = content.Load<Texture2D>(@"Content\graphics\menus\menu_strip1");
            HasTexture = true;

        }

        public menu_element(int num, int x, int y, bool isLabel, Color new_Color,Color sel_Color, ref ContentManager content, GraphicsDevice g, bool enabled)
        {
            this.active = enabled;
            this.x = x;
            this.y = y;
            index = num;
            text = num.ToString();
            label = isLabel;

            foreColor = new_Color;
            selectedColor = sel_Color;
            myMenuText = content.Load<Texture2D>(@"Content\graphics\menus\menu_strip1");
            HasTexture = true;

        }

        /// <summary>
        /// Leaves index at 0 and label false, so Update marks this element selected whenever the
        /// choice is 0.
        /// </summary>
        public menu_element(string labelText, int x, int y,Color new_Color)
        {
            text = labelText;
            this.x = x;
            this.y = y;
            foreColor = new_Color;
        }

        public menu_element(string labelText, int x, int y, Color new_Color, Color newSelColor)
        {
            text = labelText;
            this.x = x;
            this.y = y;
            foreColor = new_Color;
            selectedColor = newSelColor;
        }
        #endregion	
        public void SetText(string s)
        {
            text = s;
        }

        /// <summary>
        /// Non-label entries compare the menu's current choice with their own index; choice 2
        /// selects only an entry built with num 2.
        /// </summary>
        public void Update(int choice,ref GameTime gt)
        {
            if (!label)
                selected = choice == index;

            milliseconds += gt.ElapsedGameTime.Milliseconds;
        }

        public void Draw(SpriteFont sf, ref SpriteBatch batch, float fsize, bool selecting)
        {

            if (HasTexture)
            {
                // Strip width scales with the back buffer. At 1280 pixels wide and fsize 1,
                // divider is 256 and t_width is 179.2, so the strip is 179 pixels wide and starts
                // at x 550, centred on 640.
                float divider = Game1.graphics.PreferredBackBufferWidth / 5f;
                float t_width = divider * (fsize * 0.7f);
               
                // Active entries are tinted violet when selected and white otherwise; inactive
                // entries are drawn at half alpha whatever their selection.
                if (active)
                {
                    if(selected)
                        batch.Draw(myMenuText, new
                        Rectangle((int)(Game1.graphics.PreferredBackBufferWidth / 2 - (t_width / 2)),
                        (int)(y + (sf.Spacing * fsize)),(int) t_width,
                        (int)sf.LineSpacing*2),Color.Violet);
                    else
                    batch.Draw(myMenuText, new
                        Rectangle((int)(Game1.graphics.PreferredBackBufferWidth / 2 - (t_width / 2)),
                        (int)(y + (sf.Spacing * fsize)), (int)t_width,
                        (int)sf.LineSpacing * 2), Color.White);
                }
                else
                    batch.Draw(myMenuText, new
                        Rectangle((int)(Game1.graphics.PreferredBackBufferWidth / 2 - (t_width / 2)),
                        (int)(y + (sf.Spacing * fsize)), (int)t_width,
                        (int)sf.LineSpacing * 2),new
                        Color((new Vector4(1.0f,1.0f,1.0f,0.5f))));
            }
            // With a texture and selecting, the selected text is centred on the back buffer, using
            // half the width measured with Game1.gamefont. When not selecting, it is drawn
            // steadily at 1.5 times fsize and raised by fsize*4, even for textured entries.
            if (selected)
            {
               
               



                // Without a texture, a selected entry blinks while selecting: it is drawn for the
                // first 500 of every 800 milliseconds, enlarged and raised, and nothing is drawn
                // in the other 300.
                if ((milliseconds % 800) < 500 && selecting && !HasTexture)
                {
                    if (milliseconds >= int.MaxValue)
                        milliseconds = 0;
                    batch.DrawString(sf, text, new Vector2(x, y - (fsize * 4)), selectedColor, 0.0f,
                        new Vector2(0, 0), fsize * 1.5f, SpriteEffects.None, 0.0f);
                                     
                }
                else
                    if (HasTexture && selecting)
                        batch.DrawString(sf, text, new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, y), selectedColor,
                           0.0f, new Vector2(Game1.gamefont.MeasureString(text).X / 2, 0), fsize, SpriteEffects.None, 0.0f);
                    else
                        if (!selecting)
                        batch.DrawString(sf, text, new Vector2(x, y - (fsize * 4)), selectedColor, 0.0f,
                    new Vector2(0, 0), fsize * 1.5f, SpriteEffects.None, 0.0f);
            }
            else
            {
                // Unselected textured entries are centred like the strip; plain entries are drawn
                // at their own x and y with the given scale.
                if (HasTexture)
                    batch.DrawString(sf, text, new Vector2(Game1.graphics.PreferredBackBufferWidth / 2, y),foreColor,
                        0.0f, new Vector2(Game1.gamefont.MeasureString(text).X/2, 0), fsize, SpriteEffects.None, 0.0f);
                else
                    batch.DrawString(sf, text, new Vector2(x, y), foreColor, 0.0f,
                new Vector2(0, 0), fsize, SpriteEffects.None, 0.0f);
            }
        }

        /// <summary>
        /// Overload of draw, when you need a more specific location and size
        /// </summary>
        public void Draw(SpriteFont sf, ref SpriteBatch batch, Vector2 pos, float fontsize)
        {
            // A selected entry is drawn at twice the requested font size, with no blinking and no
            // texture.
            if (selected)
            {
                fontsize = fontsize * 2;
                batch.DrawString(sf, text, pos, selectedColor, 0.0f,
                    new Vector2(0, 0), fontsize, SpriteEffects.None, 0.0f);
            }
            else
                batch.DrawString(sf, text, pos, foreColor, 0.0f,
                new Vector2(0, 0), fontsize, SpriteEffects.None, 0.0f);

        }
    }
}
