/*
 * A falling projectile: Fire places it beside the rectangle p1 at Game1.top_ybound + scaleY, marks
 * it live and starts a looping sound. Update then moves it, adds gravity while it is live, and
 * destroys it once it drops below Game1.ybound. OnCollision damages an intersecting player,
 * ExplodeProjectile switches the animation to its explosion frames, and DestroyProjectile resets
 * the state, restoring the scale from old_ScaleX and the damage from old_damage. Call LoadTextures
 * before Fire, which assigns myFireBallSound before DestroyProjectile or ExplodeProjectile stop
 * it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace WindowsGame1
{
    class cube : projectile
    {
        #region Field declarations

        //New data
        private AnimatedTexture projectile1 = new AnimatedTexture();
        #endregion

        #region Constructor
        public cube()
        {
            this.pname = "cube";
            this.MaxSpeed = 5.8f;
            this.projectile_strength = 4;
            m_dSpriteVertSpeed = 0.0f;
            this.scaleY = this.old_ScaleX = this.old_ScaleY = this.scaleX;
            // The inset is 10% of the scale, truncated: scaleX 45 gives 4.
            this.scalingXfactor = (int)((scaleX * 0.1));
            this.scalingYfactor = (int)((scaleY * 0.1));
        }
        public cube(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            this.pname = name;
            this.playerNum = pNum;
            this.MaxSpeed = speed;
            this.projectile_strength = push;
            this.projectile_damage = this.old_damage = damage;
            this.p_energy_consumption = consumption;
            // One size sets every scale, so the saved old values let DestroyProjectile undo the
            // tripling in super mode.
            this.scaleX = this.scaleY = this.old_ScaleY = this.old_ScaleX = size;
            this.ptype = type;
            this.scalingXfactor = (int)((scaleX * 0.1));
            this.scalingYfactor = (int)((scaleY * 0.1));
        }
        #endregion

        #region Method declarations
        public override void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // The path uses the name twice: pname "cube" gives fx_path + "cube\textures\cube".
            projectile1.Load(device, ref content, fx_path + pname + @"\textures\" + pname,
             1, 1, 1, TextureType.Continuous, this.tint, new Vector2(1, 6), 0);
            LoadSound();
        }

        public override void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;
            this.shadowsOn = shadows;
            if (this.shadowsOn) projectile1.ClearShadows();
            this.projectile_state = paction.live;
            // The type is forced to headfire here, whatever the constructor set.
            this.ptype = ProjectileType.headfire;
            this.fired = true;
            this.IsVisible = true;
            if (!this.SUPER_ON)
            {
                if (!direction)
                {
                    // The sign of scaleX carries the direction, so it is made negative for left.
                    // Example: p1.X 100 and scaleX 40 give scaleX -40 and spriteX 0.
                    if (scaleX > 0.000000) this.scaleX *= -1;
                    this.facing = SpriteEffects.FlipHorizontally;
                    this.spriteX = p1.X - Math.Abs(scaleX * 2.5f);
                }
                else
                {
                    if (scaleX < 0.0000000) this.scaleX *= -1;
                    this.facing = SpriteEffects.None;
                    this.spriteX = p1.X + Math.Abs(scaleX * 2.5f);
                }
            }
            else
            {
                if (SUPER_ON)
                {
                    // Super mode halves the damage, truncated (7 becomes 3), and triples the size
                    // from the positive scaleY before the sign is set for the direction.
                    this.projectile_damage = (int)(projectile_damage * 0.5f);
                    scaleX = scaleY = scaleY * 3;
                    if (!direction)
                    {
                        if (scaleX > 0.000000) this.scaleX *= -1;
                        this.spriteX = p1.X - Math.Abs(scaleX * 1.3f);
                    }
                    else
                    {
                        if (scaleX < 0.0000000) this.scaleX *= -1;
                        this.spriteX = p1.X + Math.Abs(scaleX / 2.0f);
                    }
                }
                else
                    this.spriteX = p1.X + (scaleX * 2);
            }
            this.Facing();
            this.spriteY = Game1.top_ybound + scaleY;
            // The box is inset by the scaling factors on each side and lifted by a third of
            // scaleY.
            this.bb.Min = new Vector3(this.spriteX + this.scalingXfactor, this.spriteY + this.scalingYfactor - this.scaleY / 3, 0);
            this.bb.Max = new Vector3(this.bb.Min.X + Math.Abs(scaleX) - this.scalingXfactor, this.bb.Min.Y + Math.Abs(scaleY) - this.scalingYfactor, 0);
            // The last argument is true, so the flight sound loops until Stop.
            myFireBallSound = projectile_sound.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, true);

        }

        public override void DestroyProjectile()
        {
            this.projectile_state = paction.dead;
            this.IsVisible = false;
            this.fired = false;
            this.shadowsOn = false;
            this.SUPER_ON = false;
            this.m_dSpriteVertSpeed = 0;
            this.m_dSpriteHorizSpeed = 0;
            this.v_Speed = 0.0;
            // Resets the hit budget that OnCollision counts down.
            this.hitCounter = 5;
            // Returns to the constructor size, undoing the tripling and the direction sign.
            scaleX = scaleY = old_ScaleX;
            this.projectile_damage = this.old_damage;
            myFireBallSound.Stop(true);
        }

        public override void ExplodeProjectile()
        {
            myFireBallSound.Stop(true);
            myFireBallSound = projectile_ExplodeSound.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
            // Leaving the live state stops the gravity timing in Update, the ybound destroy check
            // and the hits in OnCollision.
            this.projectile_state = paction.exploding;
            projectile1.anim_type = TextureType.Projectile;
            projectile1.FrameCount = 9;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 300;
            projectile1.done = false;
        }

        public override void Draw(SpriteBatch drawBatch)
        {
            if (this.IsVisible)
            {
                int positionX;
                // Shifts the sprite half its width toward the facing side. This box has no
                // third-of-height lift, unlike Fire and Update.
                if (facing_left) positionX = (int)(this.spriteX - Math.Abs(scaleX / 2));
                else positionX = (int)(this.spriteX + (scaleX / 2));
                this.bb.Min = new Vector3(positionX + this.scalingXfactor, this.spriteY + this.scalingYfactor, 0);
                this.bb.Max = new Vector3(positionX + Math.Abs(scaleX) - this.scalingXfactor, this.spriteY + this.scaleY - this.scalingYfactor, 0);
                projectile1.DrawFrame(drawBatch, new Rectangle(positionX, (int)this.spriteY, (int)Math.Abs(scaleX), (int)scaleY), this.facing, this.tint, shadowsOn);
            }
        }

        public override void Update(ref GameTime gt)
        {
            projectile1.Update(ref this.hit, ref gt);

            // Milliseconds add up only while live. Each time the total reaches about 32.67,
            // gravity is added once and the total restarts from zero, dropping any remainder. With
            // 16 ms frames, the third frame reaches 48 and triggers it.
            if (projectile_state == paction.live) v_Speed += (double)gt.ElapsedGameTime.Milliseconds;
            if (v_Speed >= 32.6666666666666)
            {
                m_dSpriteVertSpeed += Game1.GRAVITY;
                v_Speed = 0.0;
            }

            // Speeds still apply after the live state ends; DestroyProjectile sets them to zero.
            this.spriteX += m_dSpriteHorizSpeed;
            this.spriteY += m_dSpriteVertSpeed;
            this.bb.Min = new Vector3(this.spriteX + this.scalingXfactor, this.spriteY + this.scalingYfactor - this.scaleY / 3, 0);
            this.bb.Max = new Vector3(this.bb.Min.X + Math.Abs(scaleX) - this.scalingXfactor, this.bb.Min.Y + Math.Abs(scaleY) - this.scalingYfactor, 0);

            if (spriteY > Game1.ybound && projectile_state == paction.live) DestroyProjectile();
        }

        public override void OnCollision(ref player ob1)
        {
            if (projectile_state == paction.live)
            {
                // The decrement runs only when the boxes intersect. It is after the test, so the
                // counter reset to 5 allows five hits before the test fails.
                if (bb.Intersects(ob1.bb) && this.hitCounter-- > 0)
                {
                    int points = 50;
                    // Damage is read before DestroyProjectile can restore old_damage.
                    int damage = this.projectile_damage;
                    //It still uses the fireball technique of destroy itselft
                    if (!SUPER_ON) DestroyProjectile();
                    else points = 300;
                    ob1.TakeProjectileDamage(damage, this.facing_right, this.projectile_strength, this.playerNum, points);
                }
            }
        }

        #endregion
    }
}
