/*
 * Draws each player's heads-up display for a match: a face, a name and score line, a health bar, a
 * power bar with a level count, and a shared countdown clock. Load must run first, because it
 * loads the textures and allocates one info entry per player slot, marking only active players.
 * CreateDisplayArea then sets how many slots are shown and places them at the corners of a
 * rectangle, and UpdateDisplayArea places them again when that rectangle changes. Each frame,
 * Update turns raw player health and power into 0–1 fractions, and Display draws from those
 * fractions into an already begun SpriteBatch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;


namespace WindowsGame1
{
    public class playerinfo
    {
        Texture2D health_sprite;
        Texture2D bar_sprite;
        Texture2D bar_Energy;
        public SpriteFont game_font;
        /// <summary>
        /// Full bar size in pixels. Fill widths in Display are fractions of scaleX, and bar heights
        /// are fractions of scaleY.
        /// </summary>
        int scaleX=400;
        int scaleY=40;
        int side_margin=10;

        public playerinfo() { }

        public struct pinfo 
        {
            public Texture2D face;
            public string name;
            public Vector2 position;
            public bool pactive;
            public float health;
            public float power;
        }

        /// <summary>
        /// One entry per player slot, created in Load with the same length as the player array.
        /// Inactive slots keep default values with pactive false.
        /// </summary>
        public pinfo []info;
        /// <summary>
        /// Number of slots placed and drawn. CreateDisplayArea sets it, and it must not exceed
        /// info.Length or the loops in UpdateDisplayArea and Display index past the array.
        /// </summary>
        int p_number=1;
        int num_active=0;

        public void Load(ref ContentManager content, ref player []p)
        {
            health_sprite = content.Load<Texture2D>("Content\\graphics\\display\\health");
            bar_sprite = content.Load<Texture2D>("Content\\graphics\\display\\bar");
            bar_Energy = content.Load<Texture2D>("Content\\graphics\\display\\barEnergy");
            game_font = Game1.gamefont;
            // Each Load call allocates a fresh array, so positions set earlier are lost and
            // CreateDisplayArea must run again.
            info = new pinfo[p.Length];

            for (int a = 0; a < p.Length; a++)
               if (p[a].active)
                {
                    // The face asset name is the character name itself, so each character needs a
                    // matching texture in the display folder.
                    info[a].face = content.Load<Texture2D>("Content\\graphics\\display\\" + p[a].character);
                    info[a].name = p[a].character;
                    info[a].pactive = true;
                    num_active++;
                }
        }

        /// <summary>
        /// Slots 0 and 2 go on the left and slots 1 and 3 on the right. Slots 0 and 1 sit at the
        /// rectangle's top, while 2 and 3 sit one bar height below its Height. For r.Width 1280,
        /// slot 1 gets X = 1280 - 400 + 100 = 980. Slots past 3 get no position here.
        /// </summary>
        public void CreateDisplayArea(int number, Rectangle r)
        {
            p_number = number;
            for (int a = 0; a < p_number; a++)
            {
                  if  (info[a].pactive)
                {
                    switch (a)
                    {
                        case 0:
                            info[a].position.X = r.X + side_margin;
                            info[a].position.Y = r.Y; 
                            break;
                        case 1:
                            info[a].position.X = r.Width-scaleX + side_margin * 10;
                            info[a].position.Y = r.Y; 
                            break;
                        case 2:
                            info[a].position.X = r.X + side_margin;
                            info[a].position.Y = r.Height +scaleY; 
                            break;
                        case 3:
                            info[a].position.X = r.Width-scaleX + side_margin * 10;
                            info[a].position.Y = r.Height + scaleY; 
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Repeats CreateDisplayArea's placement for a new rectangle without changing the slot
        /// count.
        /// </summary>
        public void UpdateDisplayArea(Rectangle r)
        {
            for (int a = 0; a < p_number; a++)
            {
                if (info[a].pactive)
                {
                    switch (a)
                    {
                        case 0:
                            info[a].position.X = r.X + side_margin;
                            info[a].position.Y = r.Y; 
                            break;
                        case 1:
                            info[a].position.X = r.Width - scaleX + side_margin * 10;
                            info[a].position.Y = r.Y; 
                            break;
                        case 2:
                            info[a].position.X = r.X + side_margin;
                            info[a].position.Y = r.Height + scaleY; 
                            break;
                        case 3:
                            info[a].position.X = r.Width - scaleX + side_margin * 10; 
                            info[a].position.Y = r.Height + scaleY; 
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Walks every entry of p, active or not, so p must be the same length as the array passed
        /// to Load.
        /// </summary>
        public void Update(ref player[] p)
        {
            for (int a = 0; a < p.Length; a++)
            {
                // Health at or above 100 shows a full bar. Below that it scales linearly, so 45
                // becomes 0.45.
                if (p[a].health >= 100)
                    info[a].health = 1;
                else
                    info[a].health = p[a].health / 100f;

                // Stored as a fraction of MAX_POWER. Display multiplies back by MAX_POWER to
                // recover the raw amount for its level numbers.
                info[a].power = p[a].power / player.MAX_POWER;
            }
        }

        public void Display(SpriteBatch batch, Rectangle r)
        {
            Color powercolor = new Color(new Vector4(0.34f, 0.73f, 0.98f,.7f));
            Color barColor = new Color(new Vector4(0.10f, 0.05f, 0.89f,.7f));

            for (int a = 0; a < p_number; a++)
            {
                if (info[a].pactive)
                {
                    // Yellow-green at 70% alpha by default, switching to Tomato once health falls
                    // under 10%.
                    Color color = new Color(new Vector4(0.90f, 1.00f, 0.30f, 0.70f));
                    if (info[a].health < 0.1f)
                        color = Color.Tomato;

                    // Fill width is 93% of scaleX times the health fraction, so 0.5 health gives
                    // (int)(0.5*400*0.93) = 186 pixels.
                    batch.Draw(health_sprite, new Rectangle((int)info[a].position.X + 12, (int)info[a].position.Y + 10, (int)(info[a].health * scaleX*.93), scaleY/2), color);
                    batch.Draw(info[a].face, new Rectangle((int)info[a].position.X - 50, (int)info[a].position.Y - scaleY / 4, 50, 50), Game1.gamers[a].tint);
                    // The score is zero-padded to seven digits, so 1234 prints as 0001234.
                    batch.DrawString(game_font, info[a].name.ToUpper() + "          " + Game1.gamers[a].score_now.ToString("0000000"), new Vector2(info[a].position.X + 50, info[a].position.Y - game_font.LineSpacing / 1.7f), Color.White);
                    
                    // Count of full 100-point power levels: raw power 250 gives 2. It is drawn at
                    // triple scale at the bar's right end and hidden when zero.
                    int num = ((int)(info[a].power * player.MAX_POWER) / 100);
                    if (num != 0)
                        batch.DrawString(game_font, num.ToString(), new Vector2((float)info[a].position.X + scaleX, (float)( info[a].position.Y - Game1.gamefont.LineSpacing) ), Color.White,0,new Vector2(0,0),3,0,0);
                    // The power fill turns gold once raw power reaches 250.
                    if (info[a].power >= (float)250 / player.MAX_POWER)
                        batch.Draw(health_sprite, new Rectangle((int)info[a].position.X + 12, (int)info[a].position.Y + 30, (int)(info[a].power * scaleX * .75), scaleY / 3), Color.Gold);
                    else
                        batch.Draw(health_sprite, new Rectangle((int)info[a].position.X + 12, (int)info[a].position.Y + 30, (int)(info[a].power * scaleX * .75), scaleY / 3), powercolor);
                    // The frame sprites are drawn after the fills, so they overlay them when the
                    // batch draws in submission order.
                    batch.Draw(bar_sprite, new Rectangle((int)info[a].position.X + 4, (int)info[a].position.Y + 8, (int)(scaleX * .96f), (int)(scaleY / 1.6f)), barColor);
                    batch.Draw(bar_Energy, new Rectangle((int)info[a].position.X + 5, (int)info[a].position.Y + 30, (int)(scaleX * .78f), (int)(scaleY / 2.8f)),barColor );
                    // While the bar is not full, the remainder within the current level is printed
                    // just past the fill's end, so raw 250 shows 50.
                    if (info[a].power < 1)
                    {
                        num = ((int)(info[a].power * player.MAX_POWER)) %100 ;
                        batch.DrawString(game_font, num.ToString(), new Vector2((float)(info[a].position.X + 20f + info[a].power * scaleX * .75), (float)info[a].position.Y + 30f), Color.White, 0, new Vector2(0, 0), 1, 0, 0);
                    }
                }
            }

                // Remaining seconds, truncated by integer division. Outside Versus the match lasts
                // 120000 ms, so 45500 ms elapsed gives (120000 - 45500)/1000 = 74. Versus uses
                // userMatchTime seconds instead.
                int temp=0;
                if(Game1.Gtype!=GameType.Versus)
                    temp = (120000 - Game1.matchTimer.GetTimeCount())/1000;
                else 
                    temp = (Game1.userMatchTime*1000 - Game1.matchTimer.GetTimeCount())/1000;

                // Practice shows no clock. Both strings are centred on the back buffer's
                // horizontal middle by using half their measured width as the origin, which the
                // scale then applies around.
                if (Game1.Gtype != GameType.Practice)
                {
                    batch.DrawString(game_font, "TIME", new Vector2((float)(Game1.graphics.PreferredBackBufferWidth/2), (float)r.Y - game_font.LineSpacing), Color.Tomato, 0, new Vector2((Game1.gamefont.MeasureString("TIME").X/2),0),2,0,0);
                    batch.DrawString(game_font, temp.ToString(), new Vector2((float)(Game1.graphics.PreferredBackBufferWidth / 2), (float)r.Y), Color.White, 0, new Vector2((Game1.gamefont.MeasureString(temp.ToString()).X/2),0),3,0,0);
                }
        }

    }
}
