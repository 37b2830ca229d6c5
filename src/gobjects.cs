/*
 * Holds the state shared by game objects: position, a signed scale whose sign gives facing,
 * speeds, collision boxes, and helpers for distance, sound cues and drawing a textured quad.
 * projectile derives from it and builds on these fields. InitializeQuads must run before
 * DrawTexture, because DrawTexture draws the quad and effect that InitializeQuads creates. Both
 * methods read Game1's static graphics device and matrices, so those must already exist.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace WindowsGame1
{
    public class gobjects
    {
        public const string char_path = "Content\\characters\\";

        public const string fx_path = "Content\\graphics\\fx\\";

        public Rectangle playerinfo;

        public int health = 100;

        public string type = "gameobject";

        public Color tint = Color.White;

        public Vector2 gplayer;

        public SpriteEffects facing;

        public double v_Speed = 0;

        public gtimer GAME_TIMER = new gtimer(10);

        public bool moving = false;

        public bool facing_right = false;

        public bool facing_left = false;

        public float xbound = 1280.0f;

        public float ybound = 720f;

        public float spriteX = 0.0f;

        public float spriteY = 0.0f;

        public float scaleX = 300;

        public float scaleY = 300;

        public float scalingXfactor2 = 80;

        public float scalingYfactor2 = 80;

        public BoundingBox bb2;

        public BoundingBox bb;

        public BoundingSphere bs;

        public int animation_num = 0;

        public float scalingXfactor = 0.0f;

        public float scalingYfactor = 0.0f;

        public float m_dSpriteHorizSpeed = 0.0f;

        public float m_dSpriteVertSpeed = 0.0f;

        public float MaxSpeed = 25f;

        public float x_left = 0;
        public float x_right = 0;
        public float y_left = 0;
        public float y_right = 0;

        public Quad quad;
        public BasicEffect quadEffect;
        public AudioEngine m_AudioEngine;

        public WaveBank m_WaveBank;

        public SoundBank m_SoundBank;

        public AnimatedTexture[] animations;

        public gobjects()
        {
            // With the default scale of 300 the inset factors become 75 (25%) and 165 (55%), and
            // the int casts drop any fraction. Derived constructors that change scaleX must
            // recompute these.
            scalingXfactor = (int)(scaleX * 0.25);
            scalingYfactor = (int)(scaleY * 0.25);

            scalingXfactor2 = (int)(scaleX * 0.55);
            scalingYfactor2 = (int)(scaleY * 0.55);

        }

        public void InitializeQuads()
        {
            try
            {
                // Builds a unit quad at the origin facing +Z with Up as its up vector. DrawTexture
                // resizes it on every call.
                quad = new Quad(Vector3.Zero, Vector3.Backward,
                                Vector3.Up, 1.0f, 1.0f);

                quadEffect = new BasicEffect(Game1.graphics.GraphicsDevice);
                quadEffect.VertexColorEnabled = false;
                quadEffect.World = Game1.worldMatrix;
                quadEffect.View = Game1.viewMatrix;

                quadEffect.Projection = Game1.projectionMatrix;

                quadEffect.TextureEnabled = true;

                quadEffect.Alpha = 1.0f;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Euclidean distance from the sprite position; for example, a sprite at (0,0) and a point
        /// (3,4) give 5.
        /// </summary>
        public float Distance(float x, float y) //returns distance between any x,y coordinate
        {
            return (float)(Math.Sqrt(Math.Pow(x - spriteX, 2) + Math.Pow(y - spriteY, 2)));
        }

        public float DistanceX(float x) //returns horizontal distance to any x coordinate
        {
            return Math.Abs(x - spriteX);
        }

        /// <summary>
        /// Writes Game1's static bounds, not this object's xbound and ybound fields.
        /// </summary>
        public void SetBounds(int x, int y)
        {
            Game1.xbound = x;
            Game1.ybound = y;
        }

        /// <summary>
        /// Stops the cue at once if it is playing, then gets a new cue by name and plays it. The
        /// ref lets the caller's variable point to the new cue; the cue passed in must be non-null
        /// because IsPlaying is read first.
        /// </summary>
        public static void PlaySound(ref Cue cue, string sound, ref SoundBank sbank)
        {
            if (cue.IsPlaying) cue.Stop(AudioStopOptions.Immediate);
            cue = sbank.GetCue(sound);
            cue.Play();

        }

        /// <summary>
        /// A playing cue with replaceSound false is only stopped, and nothing new starts on this
        /// call. In every other case a new cue starts only if the old one reports prepared or
        /// stopped.
        /// </summary>
        public static void PlaySound(ref Cue cue, string sound, ref SoundBank sbank, bool replaceSound)
        {
            if (cue.IsPlaying && !replaceSound) cue.Stop(AudioStopOptions.Immediate);
            else if (cue.IsPrepared || cue.IsStopped)
            {
                cue = sbank.GetCue(sound);
                cue.Play();
            }

        }



        /// <summary>
        /// A negative scaleX means facing left; zero counts as facing right.
        /// </summary>
        public void Facing()
        {
            if (scaleX < 0)
            {
                facing_left = true;
                facing_right = false;
            }
            else
            {
                facing_right = true;
                facing_left = false;
            }
        }

        /// <summary>
        /// Sizes the quad to w by h, moves it to (x, y, 0) and draws its four vertices as two
        /// triangles in each effect pass. z is not used, and View is refreshed from Game1 on every
        /// call.
        /// </summary>
        public void DrawTexture(ref BasicEffect qE, ref Quad quad, ref Texture2D image, float w, float h, int x, int y, double z, float alpha)
        {

            quad.SetSize(w, h);
            qE.Texture = image;
            qE.Alpha = alpha;
            qE.World = Matrix.CreateTranslation(x, y, 0);
            qE.View = Game1.viewMatrix;

            foreach (EffectPass pass in qE.CurrentTechnique.Passes)
            {
                pass.Apply();

                Game1.graphics.GraphicsDevice.DrawUserIndexedPrimitives
                (
                PrimitiveType.TriangleList, quad.Vertices, 0, 4,
                quad.Indexes, 0, 2
                );
               
            }

            // Resets alpha so later draws with the same effect are not left translucent.
            qE.Alpha = 1f;
        }
    }

}
