/*
 * Plays sprite-sheet animations by drawing one cell of a texture grid onto a textured quad through
 * a BasicEffect. A Load overload must run first: it loads the texture, records the grid and frame
 * count, and builds the quad and effect. Update then advances CurrentFrame on anim_timer according
 * to the TextureType, reports through hurt whether the frame falls in the hit window, and turns
 * the rotation. DrawFrame converts CurrentFrame into a source rectangle and hands it to DrawQuad,
 * which maps it to texture coordinates and draws with the view matrix read from Game1 on each
 * call. One DrawFrame overload also keeps a five-step trail of earlier draws and renders it in
 * fading blue before the sprite.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace WindowsGame1
{
    public class AnimatedTexture
    {
        /// <summary>
        /// Snapshot of one earlier draw for the trail: the sheet cell, the screen rectangle and the
        /// flip. A zero-width OldSourceRec marks an empty slot.
        /// </summary>
        public struct shadow
        {
            public Rectangle OldSourceRec;
            public Rectangle OldScreenPos;
            public SpriteEffects face;
            public Color shadowColor;
        }

        /// <summary>
        /// One unit quad and one effect serve every draw. Each DrawQuad call resizes the quad and
        /// overwrites the effect's World, View and DiffuseColor, so draws happen one sprite at a
        /// time.
        /// </summary>
        public Quad quad;
        public BasicEffect quadEffect;
        /// <summary>
        /// Frame shown by TextureType.Combo. Update copies it into CurrentFrame on every step, then
        /// wraps it like any other frame.
        /// </summary>
        public int combo_pos = 0;

        /// <summary>
        /// frame_divider is FrameCount - 1 and is the modulus Update wraps by, so frames cycle
        /// through 0 to FrameCount - 2. With 6 frames, indexes 0 to 4 are shown.
        /// </summary>
        public int FrameCount;
        public int frame_divider;

        /// <summary>
        /// Index into the sheet counted row by row: the column is CurrentFrame % dimention.X and
        /// the row is CurrentFrame / dimention.X.
        /// </summary>
        public int CurrentFrame = 0;
        public int OldFrame = 0;

        /// <summary>
        /// Set to true when a Once, Projectile, OnceHold or Combo animation reaches its end.
        /// Nothing in this class sets it back to false.
        /// </summary>
        public bool done = true;
        public bool hit_frame = false;

        private Texture2D myTexture;

        private Color tint = Color.White;
        /// <summary>
        /// Sheet grid size: X is the number of columns and Y the number of rows, as set by Load.
        /// </summary>
        public Vector2 dimention;

        /// <summary>
        /// Inclusive range of frames, X to Y, during which Update reports hurt. The zero vector
        /// means no hit frames, so a range covering only frame 0 can't be expressed.
        /// </summary>
        public Vector2 hit_frames = Vector2.Zero;

        public TextureType anim_type;
        /// <summary>
        /// Trail slots run from newest (1) to oldest (5). The shadow overload of DrawFrame shifts
        /// them along, and ClearShadows empties them.
        /// </summary>
        public shadow playerShadow1;
        public shadow playerShadow2;
        public shadow playerShadow3;
        public shadow playerShadow4;
        public shadow playerShadow5;
        /// <summary>
        /// Current spin in radians. Update advances it by r_Speed radians per second of elapsed
        /// time, and a modulo keeps its magnitude below 2π.
        /// </summary>
        public float rotation = 0;
        public float r_Speed = 0;

        public GraphicsDevice g;
        /// <summary>
        /// Cell size in pixels, recomputed on each DrawFrame. It is zero until the first draw,
        /// which also affects SetBoundingBox and GetCenter.
        /// </summary>
        public int FrameWidth;
        public int FrameHeight;

        /// <summary>
        /// Delay handed to anim_timer. At zero, Update advances a frame on every call whatever the
        /// timer says.
        /// </summary>
        public int anim_delay = 0;
        public gtimer anim_timer = new gtimer();

        /// <summary>
        /// Base loader: records the type, frame count and grid, loads the texture, and builds the
        /// quad and effect with Game1's world, view and projection. It leaves the tint white and
        /// doesn't arm anim_timer, so while anim_delay is 0 Update steps on every call.
        /// </summary>
        public void Load(GraphicsDevice device, ref ContentManager content, string filename, int Frames, int x, int y,
                         TextureType type)
        {
            anim_type = type;
            
            FrameCount = Frames;
            // Wrap modulus for Update. With Frames of 1 this is 0, and Update avoids taking a
            // modulo by it.
            frame_divider = Frames - 1;

            myTexture = content.Load<Texture2D>(filename);

            dimention.X = x;
            dimention.Y = y;

            g = device;

            try
            {
                // Built at the origin with Vector3.Backward and Vector3.Up at size 1 by 1.
                // DrawQuad resizes it before each draw.
                quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1, 1);

                quadEffect = new BasicEffect(Game1.graphics.GraphicsDevice);
                // Color comes from the texture scaled by DiffuseColor, not from vertex colors,
                // since DrawQuad sets DiffuseColor from the tint.
                quadEffect.VertexColorEnabled = false;
                quadEffect.World = Game1.worldMatrix;
                quadEffect.View = Game1.viewMatrix;
                quadEffect.Projection = Game1.projectionMatrix;
                quadEffect.TextureEnabled = true;
                quadEffect.Texture = myTexture;
                quadEffect.Alpha = 1;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same as the base loader, plus a tint used by the tint-less DrawFrame. It also arms
        /// anim_timer with a delay of 0.
        /// </summary>
        public void Load(GraphicsDevice device, ref ContentManager content, string filename, int Frames, int x, int y,
                          TextureType type, Color char_tint)
        {
           tint = char_tint;

            anim_type = type;

            FrameCount = Frames;
            frame_divider = Frames - 1;

            myTexture = content.Load<Texture2D>(filename);

            dimention.X = x;
            dimention.Y = y;
            
            anim_delay = 0;
            anim_timer.SetTimer(anim_delay);
            g = device;

            try
            {
                quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1, 1);

                quadEffect = new BasicEffect(Game1.graphics.GraphicsDevice);
                quadEffect.VertexColorEnabled = false;
                quadEffect.World = Game1.worldMatrix;
                quadEffect.View = Game1.viewMatrix;
                quadEffect.Projection = Game1.projectionMatrix;
                quadEffect.TextureEnabled = true;
                quadEffect.Texture = myTexture;
                quadEffect.Alpha = 1;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Adds a frame delay: Update then advances only when anim_timer reports done, unless dlay
        /// is 0.
        /// </summary>
        public void Load(GraphicsDevice device, ref ContentManager content, string filename, int Frames, int x, int y,
                         TextureType type, Color char_tint, int dlay)
        {
            tint = char_tint;

            anim_type = type;

            FrameCount = Frames;
            frame_divider = Frames - 1;

            myTexture = content.Load<Texture2D>(filename);

            dimention.X = x;
            dimention.Y = y;

            anim_delay = dlay;
            anim_timer.SetTimer(anim_delay);
            g = device;

            try
            {
                quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1, 1);

                quadEffect = new BasicEffect(Game1.graphics.GraphicsDevice);
                quadEffect.VertexColorEnabled = false;
                quadEffect.World = Game1.worldMatrix;
                quadEffect.View = Game1.viewMatrix;
                quadEffect.Projection = Game1.projectionMatrix;
                quadEffect.TextureEnabled = true;
                quadEffect.Texture = myTexture;
                quadEffect.Alpha = 1;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Adds the hit window hitf, which Update reads to set hurt.
        /// </summary>
        public void Load(GraphicsDevice device, ref ContentManager content, string filename, int Frames, int x, int y,
                         TextureType type, Color char_tint, Vector2 hitf, int dlay)
        {
            tint = char_tint;

            anim_type = type;

            FrameCount = Frames;
            frame_divider = Frames - 1;

            hit_frames = hitf;

            myTexture = content.Load<Texture2D>(filename);

            dimention.X = x;
            dimention.Y = y;
            
            anim_delay = dlay;
            anim_timer.SetTimer(anim_delay);
            g = device;

            try
            {
                quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1, 1);

                quadEffect = new BasicEffect(Game1.graphics.GraphicsDevice);
                quadEffect.VertexColorEnabled = false;
                quadEffect.World = Game1.worldMatrix;
                quadEffect.View = Game1.viewMatrix;
                quadEffect.Projection = Game1.projectionMatrix;
                quadEffect.TextureEnabled = true;
                quadEffect.Texture = myTexture;
                quadEffect.Alpha = 1;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Takes a rotation speed instead of a delay. anim_timer is armed with whatever anim_delay
        /// the object already holds, which is 0 for a new instance.
        /// </summary>
        public void Load(GraphicsDevice device, ref ContentManager content, string filename, int Frames, int x, int y,
                                TextureType type, Color char_tint, Vector2 hitf, float rotSpeed)
        {
            tint = char_tint;

            anim_type = type;

            FrameCount = Frames;
            frame_divider = Frames - 1;

            hit_frames = hitf;

            myTexture = content.Load<Texture2D>(filename);

            dimention.X = x;
            dimention.Y = y;
            r_Speed = rotSpeed;
            anim_timer.SetTimer(anim_delay);
            g = device;

            try
            {
                quad = new Quad(Vector3.Zero, Vector3.Backward, Vector3.Up, 1, 1);
                
                quadEffect = new BasicEffect(Game1.graphics.GraphicsDevice);
                quadEffect.VertexColorEnabled = false;
                quadEffect.World = Game1.worldMatrix;
                quadEffect.View = Game1.viewMatrix;
                quadEffect.Projection = Game1.projectionMatrix;
                quadEffect.TextureEnabled = true;
                quadEffect.Texture = myTexture;
                quadEffect.Alpha = 1;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Picks the cell for CurrentFrame and draws it with the stored tint. Example: a 512 by 256
        /// sheet with dimention (4, 2) gives 128 by 128 cells. Frame 5 sits at column 5 % 4 = 1 and
        /// row 5 / 4 = 1, so the source is (128, 128, 128, 128).
        /// </summary>
        public void DrawFrame(SpriteBatch Batch, Rectangle screenpos, SpriteEffects face)
        {
            FrameWidth = myTexture.Width / (int)dimention.X;
            FrameHeight = myTexture.Height / (int)dimention.Y;

            Rectangle sourcerect = new Rectangle(FrameWidth * (CurrentFrame % (int)dimention.X),
                    FrameHeight * (CurrentFrame / (int)dimention.X),
                    FrameWidth, FrameHeight);

            DrawQuad(ref myTexture, ref screenpos, ref sourcerect, ref face, ref tint);
        }

        /// <summary>
        /// Same cell lookup, drawn with newtint. The stored tint stays unchanged.
        /// </summary>
        public void DrawFrame(SpriteBatch Batch, Rectangle screenpos, SpriteEffects face, Color newtint)
        {
            FrameWidth = myTexture.Width / (int)dimention.X;
            FrameHeight = myTexture.Height / (int)dimention.Y;

            Rectangle sourcerect = new Rectangle(FrameWidth * (CurrentFrame % (int)dimention.X),
                    FrameHeight * (CurrentFrame / (int)dimention.X),
                    FrameWidth, FrameHeight);

            DrawQuad(ref myTexture, ref screenpos, ref sourcerect, ref face, ref newtint);
        }

        /// <summary>
        /// Same cell lookup and draw as the newtint overload above.
        /// </summary>
        public void DrawFrame(SpriteBatch Batch, Rectangle screenpos, SpriteEffects face, Color newtint, int x, int y, ref Quad quad, ref BasicEffect quadEffect)
        {
            FrameWidth = myTexture.Width / (int)dimention.X;
            FrameHeight = myTexture.Height / (int)dimention.Y;

            Rectangle sourcerect = new Rectangle(FrameWidth * (CurrentFrame % (int)dimention.X),
                    FrameHeight * (CurrentFrame / (int)dimention.X),
                    FrameWidth, FrameHeight);

            DrawQuad(ref myTexture, ref screenpos, ref sourcerect, ref face, ref newtint);
        }

        /// <summary>
        /// Draws the current cell. When shadow is true, it first draws up to five earlier positions
        /// as a fading blue trail and then records this draw into the trail.
        /// </summary>
        public void DrawFrame(SpriteBatch Batch, Rectangle screenpos, SpriteEffects face, Color newtint, bool shadow)
        {
            try
            {
                FrameWidth = myTexture.Width / (int)dimention.X;
                FrameHeight = myTexture.Height / (int)dimention.Y;

                int sourceY = (FrameHeight * (CurrentFrame / (int)dimention.X));

                // With a single row every cell is in row 0, so a frame index past the column count
                // still reads from the top of the sheet rather than below it.
                if (dimention.Y == 1)
                    sourceY = 0;

                Rectangle sourcerect = new Rectangle(FrameWidth * (CurrentFrame % (int)dimention.X),
                        sourceY,
                        FrameWidth, FrameHeight);

                if (shadow)
                {
                    
                    // The oldest slot is drawn at 0.4 alpha and each newer slot 0.1 higher, up to
                    // 0.8 for slot 1. Only the RGB of myShadowColor reaches the effect, because
                    // DrawQuad uses ToVector3 and sets Alpha separately.
                    float myAlpha = 0.8f;
                    Color myShadowColor = new Color(0, 0, 255, 85);
                    //Special shadow adjustment

                    if (playerShadow5.OldSourceRec.Width != 0)
                        DrawQuad(ref myTexture, ref playerShadow5.OldScreenPos, ref playerShadow5.OldSourceRec, ref playerShadow5.face, myAlpha - 0.4f, ref myShadowColor);
                    // Slots are issued from oldest to newest, so each newer image lands over older
                    // ones. The sprite itself is issued last, at the end of the method.
                    if (playerShadow4.OldSourceRec.Width != 0)
                        DrawQuad(ref myTexture, ref playerShadow4.OldScreenPos, ref playerShadow4.OldSourceRec, ref playerShadow4.face, myAlpha - 0.3f, ref myShadowColor);
                    if (playerShadow3.OldSourceRec.Width != 0)
                        DrawQuad(ref myTexture, ref playerShadow3.OldScreenPos, ref playerShadow3.OldSourceRec, ref playerShadow3.face, myAlpha - 0.2f, ref myShadowColor);
                    if (playerShadow2.OldSourceRec.Width != 0)
                        DrawQuad(ref myTexture, ref playerShadow2.OldScreenPos, ref playerShadow2.OldSourceRec, ref playerShadow2.face, myAlpha - 0.1f, ref myShadowColor);
                    if (playerShadow1.OldSourceRec.Width != 0)
                        DrawQuad(ref myTexture, ref playerShadow1.OldScreenPos, ref playerShadow1.OldSourceRec, ref playerShadow1.face, myAlpha, ref myShadowColor);

                    // The trail shifts only on draws made while CurrentFrame is a multiple of 3.
                    // This is checked per draw, so several draws on the same such frame each shift
                    // it, and other frames leave it frozen.
                    if (CurrentFrame % 3 == 0)
                    {
                        // Each slot moves one step older, slot 5's old content is dropped, and
                        // slot 1 takes this draw. Positions, cells and flips move together so each
                        // slot stays consistent.
                        playerShadow5.OldScreenPos = playerShadow4.OldScreenPos;
                        playerShadow4.OldScreenPos = playerShadow3.OldScreenPos;
                        playerShadow3.OldScreenPos = playerShadow2.OldScreenPos;
                        playerShadow2.OldScreenPos = playerShadow1.OldScreenPos;
                        playerShadow1.OldScreenPos = screenpos;

                        playerShadow5.OldSourceRec = playerShadow4.OldSourceRec;
                        playerShadow4.OldSourceRec = playerShadow3.OldSourceRec;
                        playerShadow3.OldSourceRec = playerShadow2.OldSourceRec;
                        playerShadow2.OldSourceRec = playerShadow1.OldSourceRec;
                        playerShadow1.OldSourceRec = sourcerect;

                        playerShadow5.face = playerShadow4.face;
                        playerShadow4.face = playerShadow3.face;
                        playerShadow3.face = playerShadow2.face;
                        playerShadow2.face = playerShadow1.face;
                        playerShadow1.face = face;
                    }
                }

                DrawQuad(ref myTexture, ref screenpos, ref sourcerect, ref face, ref newtint);
            }
            catch (Exception f)
            {
                throw f;
            }
        }

        /// <summary>
        /// Converts the source rectangle into texture coordinates as fractions of the texture size
        /// and sizes the quad to the screen rectangle with the given flip. Example: source (128, 0,
        /// 128, 128) on a 512 by 256 sheet gives corners (0.25, 0) and (0.5, 0.5). Alpha is
        /// whatever the effect holds, which the shadow overload resets to 1.
        /// </summary>
        private void DrawQuad(ref Texture2D myTex, ref Rectangle screenpos, ref Rectangle source, ref SpriteEffects face, ref Color quadColor)
        {
            try
            {
                quad.SetSize(screenpos.Width, screenpos.Height, face, new Vector2((float)source.X / (float)myTex.Width, (float)source.Y / (float)myTex.Height), new Vector2((source.X + source.Width) / (float)myTex.Width, ((source.Y + source.Height) / (float)myTex.Height)));
                // Rotation about Z is applied before translating to (X + Width/2, -Y), so the quad
                // turns about its local origin. Negating Y makes a larger screen Y place the quad
                // lower in world space.
                quadEffect.World = Matrix.CreateRotationZ(rotation) * Matrix.CreateTranslation(new Vector3(screenpos.X + Math.Abs(screenpos.Width / 2), -screenpos.Y, 0));
                // View is reread from Game1 on every draw, so it picks up the camera's latest
                // translation and zoom.
                quadEffect.View = Game1.viewMatrix;
                quadEffect.DiffuseColor = quadColor.ToVector3();
                foreach (EffectPass pass in quadEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    // Draws four vertices as two triangles from the quad's index list, once per
                    // effect pass.
                    g.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Shadow variant: same placement, but draws with the given alpha and color. Afterwards it
        /// restores Alpha to 1 so later draws through the shared effect are opaque again.
        /// </summary>
        public void DrawQuad(ref Texture2D myTex, ref Rectangle screenpos, ref Rectangle source, ref SpriteEffects face, float alpha, ref Color myShadowColor)
        {
            quad.SetSize(screenpos.Width, screenpos.Height, face, new Vector2((float)source.X / (float)myTex.Width, (float)source.Y / (float)myTex.Height), new Vector2((source.X + source.Width) / (float)myTex.Width, ((source.Y + source.Height) / (float)myTex.Height)));
            quadEffect.World = Matrix.CreateRotationZ(rotation) * Matrix.CreateTranslation(new Vector3(screenpos.X + Math.Abs(screenpos.Width / 2), -screenpos.Y, 0));
            quadEffect.View = Game1.viewMatrix;
            quadEffect.Alpha = alpha;
            quadEffect.DiffuseColor = myShadowColor.ToVector3();
            foreach (EffectPass pass in quadEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                g.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList, quad.Vertices, 0, 4, quad.Indexes, 0, 2);
            }
            quadEffect.Alpha = 1;
        }

        /// <summary>
        /// Empties all five trail slots. Rectangle.Empty has zero width, so the shadow draw skips
        /// them until new positions are recorded.
        /// </summary>
        public void ClearShadows()
        {
            playerShadow5.OldScreenPos = playerShadow4.OldScreenPos = playerShadow3.OldScreenPos = playerShadow2.OldScreenPos = playerShadow1.OldScreenPos = Rectangle.Empty;
            playerShadow5.OldSourceRec = playerShadow4.OldSourceRec = playerShadow3.OldSourceRec = playerShadow2.OldSourceRec = playerShadow1.OldSourceRec = Rectangle.Empty;
            playerShadow5.face = playerShadow4.face = playerShadow3.face = playerShadow2.face = playerShadow1.face = SpriteEffects.None;
        }

        /// <summary>
        /// Advances one step when anim_timer is done or no delay is set, restarting the timer
        /// first. Between steps nothing here changes, hurt included.
        /// </summary>
        public void Update(ref bool hurt, ref GameTime gt)
        {
            try
            {
                anim_timer.Update(ref gt);

                if (anim_timer.TimerDone() || anim_delay == 0)
                {
                    anim_timer.StartTimer();

                    switch (anim_type)
                    {
                        case TextureType.Continuous:
                            {
                                CurrentFrame++;
                                break;
                            }
                        // Hold climbs to frame_divider - 1 and stays there; with 6 frames that is
                        // frame 4.
                        case TextureType.Hold:
                            {
                                if (CurrentFrame != frame_divider - 1)
                                    CurrentFrame++;
                                break;
                            }
                        // Once and Projectile stop at frame_divider - 1 and set done on the step
                        // after reaching it, leaving CurrentFrame there.
                        case TextureType.Once:
                            {
                                if (CurrentFrame == frame_divider - 1)
                                    done = true;
                                else
                                    CurrentFrame++;
                                break;
                            }
                        case TextureType.Projectile:
                            {
                                if (CurrentFrame == frame_divider - 1)
                                    done = true;
                                else
                                    CurrentFrame++;

                                break;
                            }
                        // Combo shows the frame stored in combo_pos and marks done on every step.
                        case TextureType.Combo:
                            {
                                CurrentFrame = combo_pos;
                                done = true;
                                break;
                            }
                        // Like Once, but on reaching the last frame it rearms the timer with 300
                        // before setting done. The next step therefore waits for that delay when
                        // anim_delay is nonzero.
                        case TextureType.OnceHold:
                            {
                                if (CurrentFrame == frame_divider - 1)
                                {
                                    anim_timer.SetTimer(300);
                                    done = true;
                                }
                                else
                                    CurrentFrame++;

                                break;
                            }
                    }

                    // Wraps into 0 to FrameCount - 2; Continuous with 6 frames runs 0, 1, 2, 3, 4,
                    // 0. A sheet of one frame or fewer pins frame 0, which also avoids a modulo by
                    // zero.
                    if (FrameCount > 1)
                        CurrentFrame %= frame_divider;
                    else
                        CurrentFrame = 0;
                    
                    // hurt is true only while CurrentFrame lies within hit_frames X to Y
                    // inclusive. With (2, 4), frames 2, 3 and 4 set it.
                    if (hit_frames != Vector2.Zero)
                    {
                        if (CurrentFrame >= hit_frames.X && CurrentFrame <= hit_frames.Y)
                            hurt = true;
                        else
                            hurt = false;
                    }
                    else
                        hurt = false;

                    // Only this call's elapsed time is added, so time spent waiting on the timer
                    // between steps doesn't turn the sprite.
                    rotation = rotation + (float)(gt.ElapsedGameTime.TotalSeconds * r_Speed);
                    rotation %= (float)Math.PI * 2;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Restarts from frame 0 and rearms the timer with anim_delay. done is left as it is.
        /// </summary>
        public void Start_Animation()
        {
            CurrentFrame = 0;
            anim_timer.SetTimer(anim_delay);
        }

        /// <summary>
        /// Rearms the timer without moving the frame.
        /// </summary>
        public void Reset_Timer()
        {
            anim_timer.SetTimer(anim_delay);
        }

        public void Reverse_Animation()
        {}

        public void SetTint(Color newtint)
        {
            tint = newtint;
        }
        
        /// <summary>
        /// Box from the origin to the cell size. It reflects the last DrawFrame and is empty before
        /// any draw.
        /// </summary>
        public BoundingBox SetBoundingBox()
        {
            return new BoundingBox(Vector3.Zero, new Vector3(FrameWidth, FrameHeight, 0));
        }

        /// <summary>
        /// Half the cell size using integer division; a 127-pixel cell gives 63.
        /// </summary>
        public Vector2 GetCenter()
        {
            return new Vector2(FrameWidth / 2, FrameHeight / 2);
        }

        /// <summary>
        /// Releases the texture and the effect, after which the object can no longer draw.
        /// </summary>
        public void Dispose()
        {
            myTexture.Dispose();
            quadEffect.Dispose();
        }
    }
}
