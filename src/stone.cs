/*
 * Implements a thrown projectile that flies from a player's rectangle, falls under stepped gravity
 * and damages a player it overlaps. Fire sets position, direction, speed and an optional super
 * mode. Each Update advances the position, refreshes the box bb and destroys the projectile once
 * it leaves the play bounds, and OnCollision applies damage and scoring. DestroyProjectile puts
 * back the fields Fire changed so the object can be fired again. ExplodeProjectile swaps the
 * flight sound for the explosion sound and switches the animation to a one-shot sequence.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace WindowsGame1
{
    class stone : projectile
    {


        /// <summary>
        /// Single animation used for both flight and explosion; ExplodeProjectile reconfigures this
        /// same object.
        /// </summary>
        AnimatedTexture projectile1 = new AnimatedTexture();

        public stone()
        {
            pname = "rock";
            MaxSpeed = 5.8f;
            projectile_strength = 4;
            m_dSpriteVertSpeed = 0.0f;
            // old_ScaleX and old_ScaleY keep the starting size so DestroyProjectile can undo the
            // tripling and sign changes made by Fire.
            old_ScaleX = old_ScaleY = scaleY = scaleX;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        public stone(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            old_damage = projectile_damage = damage;
            p_energy_consumption = consumption;
            old_ScaleX = old_ScaleY = scaleY = scaleX = size;
            ptype = type;
            // The box inset is a tenth of the size, truncated: size 40 gives 4, and size 9 gives
            // 0.
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 1, 1, 1, TextureType.Continuous, tint, new Vector2(1, 6), 0.0f);

            LoadSound();

        }



        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;

            shadowsOn = shadows;
            if (shadowsOn) projectile1.ClearShadows();

            projectile_state = paction.live;
            spriteX = p1.X;
            if (ptype == ProjectileType.star)
                spriteY = p1.Y;
            else
                if (ptype == ProjectileType.headfire)
                    spriteY = p1.Y - (p1.Height / 3);
                else spriteY = p1.Y;

            if (SUPER_ON)
            {
                // Super mode halves damage with truncation (5 becomes 2) and triples both scale
                // axes. It also subtracts velocity*4 instead of velocity*2 from the vertical
                // speed.
                projectile_damage = (int)(projectile_damage * 0.5f);
                scaleX = scaleY = (scaleY * 3);
                if (!direction) spriteX = p1.X - (Math.Abs(scaleX / 3));
                else spriteX = p1.X - (scaleX / 2);
                m_dSpriteVertSpeed -= (velocity * 4);
            }
            else
                m_dSpriteVertSpeed -= (velocity * 2);

            fired = true;
            IsVisible = true;


            // Leftward shots store a negative scaleX and horizontal speed; later size calculations
            // take Math.Abs(scaleX), so the box and drawn width stay positive.
            if (!direction)
            {
                if (scaleX > 0) scaleX *= -1;
                m_dSpriteHorizSpeed = -velocity;
                facing = SpriteEffects.FlipHorizontally;
            }
            else
            {
                if (scaleX < 0) scaleX *= -1;
                m_dSpriteHorizSpeed = velocity;
                facing = SpriteEffects.None;
            }

            Facing();


            // For size 40 at (100,200), both factors are 4, giving Min (104, 190.67) and Max (140,
            // 226.67).
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - (scaleY / 3.0f), 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            // The instance is kept so that DestroyProjectile and ExplodeProjectile can stop it.
            myFireBallSound = projectile_sound.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, true);

        }


        public override void DestroyProjectile()
        {
            projectile_state = paction.dead;
            IsVisible = false;
            fired = false;
            shadowsOn = false;
            SUPER_ON = false;
            m_dSpriteVertSpeed = 0.0f;
            m_dSpriteHorizSpeed = 0.0f;
            v_Speed = 0;
            // Reset to 5, so the next super flight can deal five damaging hits.
            hitCounter = 5;
            scaleX = scaleY = old_ScaleX;
            projectile_damage = old_damage;
            myFireBallSound.Stop(true);


        }

        public override void ExplodeProjectile()
        {
            myFireBallSound.Stop(true);
            myFireBallSound = projectile_ExplodeSound.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
            projectile_state = paction.exploding;
            // Once exploding, Update stops accumulating v_Speed and skips the bounds check, and
            // OnCollision ignores the projectile.
            projectile1.anim_type = TextureType.Projectile;    // one shot fires.
            projectile1.FrameCount = 9;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 300;
            projectile1.done = false;              // done skips it

        }



        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                int offset;
                if (facing_left)
                    offset = (int)(spriteX - Math.Abs(scaleX / 2));
                else offset = (int)(spriteX + scaleX / 2);
                projectile1.DrawFrame(drawBatch,
                    new Rectangle(offset, (int)spriteY, (int)Math.Abs(scaleX), (int)scaleY), facing, tint, shadowsOn);
            }
        }


        public override void Update(ref GameTime gt)
        {
            projectile1.Update(ref hit, ref gt);
            // Elapsed time collects in v_Speed only while live. Each time it reaches the
            // threshold, GRAVITY is added once and the counter restarts, so gravity is applied in
            // steps; movement below is applied per call, not scaled by time.
            if (projectile_state == paction.live)
                v_Speed += gt.ElapsedGameTime.Milliseconds;

            // Gravity is the same on a bullet, but it's speed is
            // is much higher.  If you want it slower, adjust up the
            // number below.
            if (v_Speed >= 32.66667)
            {
                m_dSpriteVertSpeed +=
                       Game1.GRAVITY;
                v_Speed = 0;
            }
            spriteX += m_dSpriteHorizSpeed;
            spriteY += m_dSpriteVertSpeed;

            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - (scaleY / 3.0f), 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);


            // A live projectile is destroyed once it passes the right bound, the left bound less
            // its width, or ybound.
            if ((spriteX > Game1.xbound + scaleX
                || spriteX < Game1.left_xbound - Math.Abs(scaleX)
                || spriteY > Game1.ybound)
                && projectile_state == paction.live)

                DestroyProjectile();
        }
        public override void OnCollision(ref player ob1)
        {
            if (projectile_state == paction.live)
                if (bb.Intersects(ob1.bb))
                {
                    int points = 50;
       
                    // The decrement runs on every overlapping call while live. A normal projectile
                    // is destroyed on its first hit for 50 points. A super one stays alive, scores
                    // 300 per hit and stops dealing damage once hitCounter runs out.
                    if (hitCounter-- > 0)
                    {
                        // Read before DestroyProjectile, which restores projectile_damage to
                        // old_damage.
                        int damage = projectile_damage;
                        if (!SUPER_ON) 
                            DestroyProjectile();
                        else points = 300;
                        ob1.TakeProjectileDamage(

                            damage,
                            facing_right, projectile_strength,playerNum,points);
                    }

                }
        }





    }
}
