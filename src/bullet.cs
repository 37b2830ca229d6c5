/*
 * Drives a single horizontal projectile through its life. Fire places it beside a player's
 * rectangle and starts a looping flight sound, and Update moves it by speed times elapsed
 * milliseconds. OnCollision damages an overlapping player, ExplodeProjectile switches to the
 * explosion frames, and DestroyProjectile returns it to a hidden, dead state. The state (live,
 * exploding, dead) decides the exit: Update destroys a live shot that leaves the bounds, and an
 * exploding one once its animation is done. LoadTextures, which calls LoadSound, has to run before
 * Fire, since Fire plays the loaded sound and DestroyProjectile stops the instance Fire stored.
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
    class bullet : projectile
    {
        /// <summary>
        /// One animated sheet holds both the flight frames and, from frame 6, the explosion frames.
        /// </summary>
        private AnimatedTexture projectile1 = new AnimatedTexture();

        public bullet()
            : base()
        {
            pname = "bullet";
            MaxSpeed = 20f;
            //emptyspritespeed is used for arc firing type projectiles
            m_dSpriteVertSpeed = 0f;

            scaleY = scaleX = old_ScaleY = old_ScaleX = scaleX;
            // Each factor is a tenth of the size, truncated to int, and trims the bounding box; a
            // size of 40 gives 4.
            scalingXfactor = (int)(scaleX * 0.10f);
            scalingYfactor = (int)(scaleY * 0.10f);
        }
        public bullet(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            // Keeping old_damage lets DestroyProjectile restore the damage after a super shot
            // halves it.
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            // Both scales start at size, and old_ScaleX keeps it so DestroyProjectile can undo the
            // tripling done in super mode.
            scaleY = scaleX = old_ScaleY = old_ScaleX = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.10f);
            scalingYfactor = (int)(scaleY * 0.10f);
        }

        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 6, 3, 3, TextureType.Continuous, tint, new Vector2(1f, 6f), 0);
            projectile1.anim_timer.SetTimer(100);

            LoadSound();
        }
        public override void LoadSound()
        {
            projectile_sound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\fireballsound");
            projectile_ExplodeSound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\explode");
        }
        public override void UpdateSounds()
        {
            return;
        }
        public override void Draw(SpriteBatch drawBatch)
        {
            if (IsVisible)
            {
                int positionX;
                // The sprite starts half its width ahead of spriteX in the facing direction: with
                // a width of 40, a left shot starts at spriteX - 20 and a right shot at spriteX +
                // 20.
                if (facing_left)
                    positionX = (int)(spriteX - (Math.Abs(scaleX) / 2));
                else
                    positionX = (int)(spriteX + (scaleX / 2));

                // The box is rebuilt on every visible draw, so OnCollision tests the area from the
                // latest Draw. It is trimmed by scalingXfactor on the left and grown by
                // scalingYfactor vertically.
                bb.Min = new Vector3(positionX + scalingXfactor, (spriteY - scalingYfactor / 2f), 0);
                bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) + scalingYfactor, 0);

                projectile1.DrawFrame(drawBatch, new Rectangle(positionX, (int)spriteY, (int)Math.Abs(scaleX), (int)scaleY), facing, tint, shadowsOn);
            }
        }
        //Fire the Current projectile, making it visible and positioning it near the player.
        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;
            shadowsOn = shadows;
            if (shadowsOn)
                projectile1.ClearShadows();

            projectile_state = paction.live;

            // Resets the six looping flight frames, undoing any explosion settings a previous
            // ExplodeProjectile left on this reused object.
            projectile1.anim_type = TextureType.Continuous;
            projectile1.done = false;
            projectile1.FrameCount = 6;
            projectile1.frame_divider = (projectile1.FrameCount - 1);
            projectile1.CurrentFrame = 0;
            projectile1.anim_delay = 0;


            if (SUPER_ON)
            {
                // Super shots trade half the damage for a tripled size and hits that do not
                // explode. With damage 20 and scaleY 30, damage becomes 10 and both scales 90, so
                // a left shot starts at p1.X - 30 and a right one at p1.X - 45.
                projectile_damage = (int)(projectile_damage*0.5f);
                //used to account for firepower and put it back to normal
                scaleX = scaleY = scaleY * 3;
                if (direction == false)
                    spriteX = p1.X - (Math.Abs(scaleX / 3));
                else
                    spriteX = p1.X - (scaleX / 2);
            }
            else
                spriteX = p1.X;

            spriteY = p1.Y - (p1.Height/6);

            fired = true;
            IsVisible = true;
            

            
            if (direction == false)
            {
                // A negative scaleX marks a left-facing shot; Draw takes its absolute value
                // wherever a width is needed.
                if (scaleX > 0)
                    scaleX = scaleX * -1; //turn to negative so that it draws the opposite way

                m_dSpriteHorizSpeed = -velocity;
                facing = SpriteEffects.FlipHorizontally;
            }
            else
            {

                if (scaleX < 0)
                    scaleX = scaleX * -1;

                m_dSpriteHorizSpeed = velocity;
                facing = SpriteEffects.None;
            }
            Facing();

            // This box, set at firing, is replaced by the one Draw builds on the next visible
            // frame.
            bb.Min = new Vector3(spriteX + scalingXfactor, (spriteY + scalingYfactor) - scaleY / 3, 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            // The flight sound loops and is kept in myFireBallSound, which ExplodeProjectile and
            // DestroyProjectile stop.
            myFireBallSound = projectile_sound.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, true);
        }
        //Update to be called every frame, updating this projectiles position.
        public override void Update(ref GameTime gt)
        {

            // Update our position based on our movement speed and the amount of
            // time that passed since our last update.
            projectile1.Update(ref hit, ref gt);

            // Movement uses the Milliseconds part of the elapsed time: at velocity 0.5, a 16 ms
            // frame moves the shot 8 pixels.
            spriteX += m_dSpriteHorizSpeed * (gt.ElapsedGameTime.Milliseconds);
            spriteY += m_dSpriteVertSpeed * (gt.ElapsedGameTime.Milliseconds);

            //if animation complete then...
            if (projectile1.done == true && projectile_state == projectile.paction.exploding)
            {
                // An exploding shot stays on screen until its explosion frames have finished.
                DestroyProjectile();
            }

            else if ((spriteX > (Game1.xbound + (scaleX)) ||
                     spriteX < (Game1.left_xbound - Math.Abs(scaleX)) ||
                     (spriteY > Game1.ybound)) && projectile_state == projectile.paction.live)
            {
                // A live shot is removed once it is fully past either horizontal bound or below
                // ybound; exploding shots are left to the branch above.
                DestroyProjectile();
            }

        }

        public override void ExplodeProjectile()
        {
            // The looping flight sound is stopped so the explosion can play once in its place.
            myFireBallSound.Stop(true);
            myFireBallSound = projectile_ExplodeSound.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
            projectile_state = paction.exploding;
            projectile1.anim_type = TextureType.Projectile;
            projectile1.FrameCount = 9;
            projectile1.frame_divider = (projectile1.FrameCount - 1);
            // The explosion starts at frame 6 of nine, and clearing done makes Update wait until
            // those frames have played.
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 300;
            projectile1.done = false;


        }
        public override void DestroyProjectile()
        {
            projectile_state = projectile.paction.dead;
            IsVisible = false;
            fired = false;
            shadowsOn = false;
            SUPER_ON = false;
            m_dSpriteVertSpeed = 0f;
            m_dSpriteHorizSpeed = 0f;
            // Restoring 5 lets the next firing land up to five hits again.
            hitCounter = 5;
            v_Speed = 0;
            scaleX = scaleY = old_ScaleX;
            projectile_damage = old_damage;
            myFireBallSound.Stop(true);

        }
        public override void OnCollision(ref player ob1)
        {
            //on collision with a player 

           if (projectile_state == projectile.paction.live)
           {
               if (bb.Intersects(ob1.bb))
               {
                   int points;

                   // The post-decrement allows a hit while the counter is above zero, so from 5 a
                   // shot scores at most five hits. A normal shot explodes on its first hit and
                   // stops being live, so the limit matters for super shots, which pass through
                   // and give 300 points per hit instead of 50.
                   if (hitCounter-- > 0)
                   {
                       points = 50;
                       if (!SUPER_ON)
                       {
                           ExplodeProjectile();
                           ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, points);
                       }
                       else
                       {
                           points = 300;
                           ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum, points);
                       }
                   }
               }
           }
        }
    }
}
