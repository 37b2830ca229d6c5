/*
 * Keeps a list of platform bounding boxes and draws each as a column reaching down toward the
 * floor with a top slab over it. It also lands a falling player on any box the player meets. Boxes
 * come from the constructors or CreatePlatforms, which step a start point by seed and offset and
 * wrap it using xbound and ybound, so SetBounds should set those first. DestroyPlatforms empties
 * the list. The drawing paths need p_sprite, loaded by CreatePlatforms or LoadTexture, and
 * DrawQuad uses the quad and effect shared through Game1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

/* for level objects, platforms and the world in genrall we will have to inherite from the gameObject to maintain coordinated placement and a good level of flexibility
 *  this file will have the definitions for different level objects
 */ 
namespace WindowsGame1
{
    public class platforms : gobjects
    {
        public struct plats
        {
            //for platforms that are individuals with the same image or animation. platforms can be total or a platform object for large platforms
            BoundingBox box;
            Vector2 pos;
        }
        
        //storage for plataforms to be used in an object that contains multiples of both
        string p_name;
        public int x;
        public int y;
        public paction p_state;
        private Cue p_sound;
        private Texture2D p_sprite;
        private bool IsVisible = true;
        private bool IsDestroyed = false;
        private bool IsMovable = false;
        private bool IsAnimated = false;
        public string p_path = "Content\\level_objects\\platforms\\"; //main path to level objects
        public int p_number = 1;

        public bool hit = false;
        /// <summary>
        /// Each box spans one platform from its top-left corner, scaleX wide and scaleY high. Every
        /// method uses the single scaleX and scaleY, so all platforms in one object share one size.
        /// </summary>
        List<BoundingBox> level_platforms = new List<BoundingBox>();
        private AnimatedTexture p_animation = new AnimatedTexture();
        public enum paction
        {
            live,
            impact,
            dead
        }

        public platforms()
        {
            p_name = "simple";
            
        }

        /// <summary>
        /// Picks the box with the largest bottom edge, the lowest on screen since Y grows downward,
        /// and returns its horizontal middle. A box ending at X 160 with scaleX 60 gives x 130.
        /// Ties keep the earlier box; an empty list, or no box below Y 0, leaves both outputs at 0.
        /// </summary>
        public void FindLowest(out float targetx, out float targety)
        {
            float x =0f, y =0f;
            for (int i = 0; i < level_platforms.Count; i++)
            {
                if (level_platforms[i].Max.Y > y) 
                {
                    y = level_platforms[i].Max.Y;
                    x = level_platforms[i].Max.X - scaleX/2;
                }
            }
            targetx = x;
            targety = y;
        }
        public void SetBounds(Rectangle view)
        {
            // The view's width and height become the wrap limits for laying out platforms, while x
            // and y keep the view origin.
            xbound = view.Width;
            ybound = view.Height;
            x = view.X;
            y = view.Y;
        }
        public platforms(string name, Rectangle p1 /*scaling*/)
        {
            p_name = name;
            spriteX = p1.X;
            spriteY = p1.Y;
            scaleX = p1.Width;
            scaleY = p1.Height;
            // p_number is 1 here, so one box is made at four times the given corner: a corner of
            // (50, 30) gives a box starting at (200, 120).
            for (int i = 0; i < p_number; i++)
            {
                spriteX *= 4*(1+i);
                spriteY *= 4*(1+i);
                level_platforms.Add(new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                                          new Vector3(spriteX + scaleX, spriteY + scaleY, 0)));//x,y,0
           
            }

        }
        public platforms(string name, Rectangle p1 /*scaling*/, int num_of_platforms, int seed, int offset)
        {
            p_name = name;
            spriteX = p1.X;
            spriteY = p1.Y;
            scaleX = p1.Width;
            scaleY = p1.Height;
            p_number = num_of_platforms;
            for (int i = 0; i < p_number; i++)
            {
                // Each platform steps from the previous one, so the first lands at the start point
                // plus (seed, offset), not at the start point itself.
                spriteX += seed;
                spriteY += offset;
                    
                // Wrapping pulls the box back inside the bounds with one shift per step. With
                // xbound 800 and scaleX 100, an X of 750 overruns and becomes 750 - 800 + 100 =
                // 50. Vertically, room for twice the height is kept below the box's top.
                if (spriteX + scaleX > xbound)
                    spriteX += -xbound+scaleX;
                if (spriteY + scaleY*2 > ybound)
                    spriteY += -ybound + scaleY*2;

                level_platforms.Add(new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                                          new Vector3(spriteX + scaleX, spriteY + scaleY, 0)));//x,y,0

            }

        }
        /// <summary>
        /// Uses the same layout as the seeded constructor but also loads the sprite. Boxes are
        /// appended, so calling it again without DestroyPlatforms adds to the existing set.
        /// </summary>
        public void CreatePlatforms(string name, ref ContentManager content, Rectangle p1 /*scaling*/, int num_of_platforms, int seed, int offset)
        {
            p_name = name;
            spriteX = p1.X;
            spriteY = p1.Y;
            scaleX = p1.Width;
            scaleY = p1.Height;
            p_number = num_of_platforms;

            p_sprite = content.Load<Texture2D>(p_path + p_name + "_plat");
            for (int i = 0; i < p_number; i++)
            {
                spriteX += seed;
                spriteY += offset;

                if (spriteX + scaleX > xbound)
                    spriteX += -xbound + scaleX;
                if (spriteY + scaleY * 2 > ybound)
                    spriteY += -ybound + scaleY * 2;

                BoundingBox p = new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                                          new Vector3(spriteX + scaleX, spriteY + scaleY, 0));//x,y,0

                level_platforms.Add(p);

            }

        }
        public void DestroyPlatforms()
        {
            if (level_platforms != null)
                level_platforms.Clear();

        }
        public void Update()
        {
            // Speeds are added once per call with no elapsed-time scaling, and only spriteX and
            // spriteY move; the boxes in level_platforms stay where they are.
            if (IsMovable)
            {
                spriteX += m_dSpriteHorizSpeed;
                spriteY += m_dSpriteVertSpeed;
            }
        }
        
        public void UpdateSounds()
        {

        }
        
        public void Draw(GraphicsDevice g)
        {
          
            if (IsVisible)
            {
                if (IsAnimated)
                {
                }
                else
                {
                    // Each column runs down to Game1.level_floor. Its height is the gap
                    // level_floor - Min.Y, and its Y is the midpoint of the platform top and the
                    // floor, less 50. Columns are drawn first so the tops cover their upper ends.
                    for (int i = 0; i < level_platforms.Count; i++)
                    {
                        DrawQuad(ref g, ref p_sprite, new Rectangle((int)(level_platforms[i].Min.X) + 4 * (int)(scaleX / 8.2),
                                                                    (int)((Game1.level_floor + (level_platforms[i].Min.Y)) / 2 - 50),
                                                                    (int)scaleX / 4,
                                                                    (int)(Game1.level_floor - level_platforms[i].Min.Y)));//doing subtraction here tells it how far to cut it down
                    }
                    for (int i = 0; i < level_platforms.Count; i++)
                    {
                        DrawQuad(ref g, ref p_sprite, new Rectangle((int)(level_platforms[i].Min.X + scaleX / 3f), (int)((level_platforms[i].Max.Y - scaleY * 1.5f)),
                                                                    (int)(scaleX * 1.1),
                                                                    (int)scaleY));
                    }
                }
            }
        }
        public void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                if (IsAnimated)
                {
                    p_animation.DrawFrame(drawBatch, new Rectangle((int)spriteX, (int)spriteY, (int)Math.Abs((scaleX)), (int)scaleY), facing, tint);
                }
                else
                {
                    // Columns are a quarter of scaleX wide and shifted 3/8 of it right, which
                    // centres them: with scaleX 80, a column spans 30 to 50 of the 0 to 80
                    // platform. Each starts at the box bottom and is ybound - Min.Y tall; the tops
                    // drawn after cover its upper end.
                    for (int i = 0; i < level_platforms.Count; i++)
                    {
                        drawBatch.Draw(p_sprite, new Rectangle((int)(level_platforms[i].Min.X) + 3 * (int)scaleX / 8,
                                                               (int)level_platforms[i].Max.Y,
                                                               (int)scaleX / 4,
                                                               (int)(ybound - (int)level_platforms[i].Min.Y)), Color.Yellow);//doing subtraction here tells it how far to cut it down
                    }
                    for (int i = 0; i < level_platforms.Count; i++)
                    {
                        drawBatch.Draw(p_sprite, new Rectangle((int)(level_platforms[i].Min.X), (int)(level_platforms[i].Max.Y), (int)scaleX, (int)scaleY), Color.White);
                    }
                }
            }
        }
        public void Draw(SpriteBatch drawBatch, Rectangle zoomArea)
        {
            //Visible only used to control the default state, the player may transition it to on off or to enable more state such as iddle and other such states
            if (IsVisible)
            {
                if (IsAnimated)
                {
                    p_animation.DrawFrame(drawBatch, new Rectangle((int)spriteX, (int)spriteY, (int)Math.Abs((scaleX)), (int)scaleY), facing, tint);
                }
                else
                {
                    for (int i = 0; i < level_platforms.Count; i++)
                    {
                        // This is the same column as the plain batch draw but 70 shorter. Its
                        // source rectangle is scaled from zoomArea, so only that part of p_sprite
                        // is stretched over the column.
                        drawBatch.Draw(p_sprite, 
                            new Rectangle((int)(level_platforms[i].Min.X) + 3 * (int)scaleX / 8,
                                          (int)level_platforms[i].Max.Y,
                                          (int)scaleX / 4,
                                          (int)ybound - (int)level_platforms[i].Min.Y-70),
                            new Rectangle(zoomArea.X,
                                          zoomArea.Y, 
                                          (int)(zoomArea.Width * (0.234375f)), 
                                          (int)(zoomArea.Height * 0.04166666666666666666666666666667f)), 
                            Color.Yellow);//doing subtraction here tells it how far to cut it down
                    }
                    for (int i = 0; i < level_platforms.Count; i++)
                    {
                        drawBatch.Draw(p_sprite, new Rectangle((int)(level_platforms[i].Min.X), (int)(level_platforms[i].Max.Y), (int)scaleX, (int)scaleY), Color.White);
                    }
                }
            }
        }
        public void OnCollision(ref player ob1)
        {
                foreach (BoundingBox p in level_platforms)
                {


                    // A player is landed only when its top is above the platform top, it is moving
                    // down (positive speed, Y growing downward), and drop is off. Rising or
                    // dropping players pass through.
                    if(p.Intersects(ob1.bb))
                    //as long as they are going in the direction of positive verticle direction
                        if ( ob1.bb.Min.Y < p.Min.Y && ob1.m_dSpriteVertSpeed > 0 && !ob1.drop )
                         {
                            // This puts the player's bottom at the platform top, shifted by
                            // scalingYfactor: a top of 400, height 64 and factor 6 give spriteY
                            // 342. Zeroing the speed also stops later boxes in this loop from
                            // landing the player again.
                            ob1.spriteY = (int)p.Min.Y - ob1.scaleY + ob1.scalingYfactor;
                            ob1.m_dSpriteVertSpeed = 0;
                            ob1.touching_ground = true;
                            ob1.reset_jump_fall = true;
                         }
                }
                
        }
        public void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // Loads the animation from this platform's folder, then its sounds from the same
            // folder.
            p_animation.Load(device, ref content, p_path + p_name + "\\textures\\fireball", 6, 3, 3, TextureType.Continuous, tint, new Vector2(1f, 6f), 0);
            LoadSound();
        }
        public void LoadTexture(string texName, ref ContentManager content)
        {
            p_name = texName;
            p_sprite = content.Load<Texture2D>(p_path + p_name + "_plat");
            
        }
        public void LoadSound()
        {
            // Builds the XACT engine, wave bank and sound bank from files under p_path and p_name,
            // then takes the cue by name from the bank.
            m_AudioEngine = new AudioEngine(p_path + p_name + "\\sounds\\fx.xgs");
            m_WaveBank = new WaveBank(m_AudioEngine, p_path + p_name + "\\sounds\\Wave Bank.xwb");
            m_SoundBank = new SoundBank(m_AudioEngine, p_path + p_name + "\\sounds\\Sound Bank.xsb");
            p_sound = m_SoundBank.GetCue("fireballsound");
        }
        public void DrawQuad(ref GraphicsDevice g, ref Texture2D myTex, Rectangle screenpos)
        {
            // The quad and effect are shared through Game1, so each call overwrites the size,
            // texture and world matrix left by the previous call.
            Game1.quad.SetSize(screenpos.Width, screenpos.Height, SpriteEffects.None);
            Game1.quadEffect.Texture = myTex;
            // Screen Y is negated for the world translation, and X is shifted by a sixth of the
            // width.
            Game1.quadEffect.World = Matrix.CreateTranslation(screenpos.X + (Math.Abs(screenpos.Width / 6f)),/*have to adjust center to x,y*/
                                                        -screenpos.Y,
                                                        0f);

            foreach (EffectPass pass in Game1.quadEffect.CurrentTechnique.Passes)
            {
                // Each effect pass draws the quad's four vertices as two indexed triangles.
                pass.Apply(); g.DrawUserIndexedPrimitives(PrimitiveType.TriangleList,

                  Game1.quad.Vertices, 0, 4,
                  Game1.quad.Indexes, 0, 2);
            }
        }
    }
}
