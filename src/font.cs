/*
 * Draws text as a row of glyphs cut from a single sprite-sheet texture. ConvertToSprite maps each
 * character to a source cell, and Draw places the glyphs left to right, 50 pixels apart. The sheet
 * comes from a ContentManager, either in the constructor that takes one or through Load, so the
 * parameterless constructor needs Load before Draw. Set and the constructors upper-case the text
 * because only capital letters, digits and space have mapped cells.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame1
{
    public class font
    {
        private char[] text;
        private Texture2D f_sprite;
        public string words;
        public int x;
        public int y;
        public int scaleX;
        public int scaleY;
        public int width;
        public int heith;
        public int vx;
        public int vy;
        public string font_path = "Content\\graphics\\font\\" ;
        public Color tint = Color.White;
        private bool IsVisible = true;
        private bool IsFading = false;
        public font()
        {
            words = "Hello World XNA style baby";
            y = x = 0;
            scaleY = scaleX = 50;
            width = heith = 100;
            words = words.ToUpper();
            text = words.ToCharArray();
        }
        public font(ref ContentManager content)
        {
            // The sheet is loaded by appending its asset name to font_path.
            f_sprite = content.Load<Texture2D>(font_path + "\\font");
            words = "Hello World XNA style baby";
            y = x = 0;
            scaleY = scaleX = 100;
            width = heith = 100;
            words = words.ToUpper();
            text = words.ToCharArray();
        }
        public void Load(ref ContentManager content)
        {
            
            f_sprite = content.Load<Texture2D>(font_path + "\\font");
        }
        public void Set(string word)
        {
            // Upper-casing keeps lowercase input inside the capital-letter cells that
            // ConvertToSprite maps.
            words = word.ToUpper();
        }

        /// <summary>
        /// Builds the source cell for one character: a width-by-width square whose column offset is
        /// a fixed multiple of 100.
        /// </summary>
        public Rectangle ConvertToSprite(char c)
        {
            Rectangle r = new Rectangle();
            r.Width = r.Height = width;
            if (c == ' ')
            {
                // A space uses the second row, column 24, which is X 2400.
                r.Y = r.Height;
                r.X = 24 * 100;
            }
            else if (c > '@' && c < 'Z')
            {
                r.Y = 0;
                // Letters 'A' to 'Y' fill the first row in alphabet order: 'C' (67) gives X 200, Y
                // 0.
                r.X = ((c - 65) * 100);
            }

            else
            {
                // 'Z', the digits and any other character use the second row; any other character
                // keeps X at 0 and shares the 'Z' cell.
                r.Y = heith; //the second line
                
                if (c == 'Z')
                {
                    r.X = 0;
                }

                else if (c > '/' && c < ':') //digits
                {
                    // Digits start at column 2 of the second row: '0' (48) gives X 200 and '9'
                    // gives X 1100.
                    r.X = ((c - 46) * 100);
                }

            }
            return r;
        }
        public void Draw(SpriteBatch drawBatch, Vector2 pos)
        {
            

            if (IsVisible)
            {
                for (int i = 0; i < words.Length; i++)
                {
                    drawBatch.Draw(f_sprite, pos, ConvertToSprite(words[i]), tint); 
                    // The step is a fixed 50 pixels per character, whatever the cell size.
                    pos.X = pos.X + 50;
                }
            }
        }
    }
}
