/*
 * A projectile that moves at a per-millisecond speed, keeps an axis-aligned box for hits, and
 * moves through the states live, exploding and dead. Fire sets its position, direction and scale
 * sign, resets the animation and starts a looping sound. Update moves it, rebuilds bb, and
 * destroys it when the explosion animation ends or when a live projectile leaves the screen
 * bounds. OnCollision applies damage on a live hit and, unless super is on, starts the explosion.
 * DestroyProjectile restores the size and damage saved at construction. Only the GraphicsDevice
 * constructor loads textures and sounds, so with the other constructors LoadTextures must be
 * called before Fire.
 */
using System;
 
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;


namespace WindowsGame1
{
    public class projectile : gobjects
    {
      public enum paction
        {
            live = 0,
            impact = 1,
            exploding = 2,
            dead = 3
        }

        public string pname;

        public int playerNum;

        public bool IsVisible = false;	

        public ProjectileType ptype = ProjectileType.fireball;

        public bool fired = false;	 

        public bool hit = false;	  

        public bool shadowsOn = false;

        public bool SUPER_ON = false; 

        public int projectile_strength = 15;

        public int projectile_damage = 13;

        public int p_energy_consumption = 50;

        /// <summary>
        /// Hits a live projectile may still deal; the test hitCounter-- &gt; 0 passes for 5, 4, 3,
        /// 2 and 1, so five hits in all. DestroyProjectile resets it.
        /// </summary>
        public int hitCounter = 5;

        /// <summary>
        /// Size saved at construction. DestroyProjectile restores both scales from it after Fire
        /// has tripled the size or flipped its sign.
        /// </summary>
        public float old_ScaleX = 0;

        public float old_ScaleY = 0;

        /// <summary>
        /// Damage saved at construction, restored after Fire halves projectile_damage in super
        /// mode.
        /// </summary>
        public int old_damage = 13;

        public paction projectile_state = paction.dead;

        private AnimatedTexture projectile1 = new AnimatedTexture();

        public SoundEffect projectile_sound;

        public SoundEffect projectile_ExplodeSound;

        public SoundEffectInstance myFireBallSound;

        /// <summary>
        /// scaleX still holds the inherited 300 here, so both scales and the saved scales become
        /// 300 and the 10% insets become 30.
        /// </summary>
        public projectile()
        {
            pname = "fireball";
            MaxSpeed = 1.4f;
            projectile_strength = 3;
            old_ScaleX = old_ScaleY = scaleY = scaleX;
            projectile_damage = old_damage = 15;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            InitializeQuads();
        }

        /// <summary>
        /// Keeps the field defaults of push 15, damage 13 and consumption 50.
        /// </summary>
        public projectile(string name)
        {
            pname = name;
            MaxSpeed = 0.8f;
            old_ScaleX = old_ScaleY = scaleY = scaleX;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            InitializeQuads();
        }

        /// <summary>
        /// Size sets both scales; for example, size 200 gives insets of 20. Consumption keeps its
        /// default of 50.
        /// </summary>
        public projectile(string name, float speed, int push, int damage, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            old_ScaleX = old_ScaleY = scaleY = scaleX = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            InitializeQuads();
        }

        public projectile(string name, float speed, int push, int damage, int consumption, int size, ProjectileType type, int pNum)
        {
            pname = name;
            playerNum = pNum;
            MaxSpeed = speed;
            projectile_strength = push;
            projectile_damage = old_damage = damage;
            p_energy_consumption = consumption;
            old_ScaleX = old_ScaleY = scaleY = scaleX = size;
            ptype = type;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            InitializeQuads();
        }

 

        /// <summary>
        /// pname doubles as the folder name that LoadTextures and LoadSound build content paths
        /// from.
        /// </summary>
        public projectile(GraphicsDevice device,ref ContentManager content,int speed,string location)
        {
            pname = location;
            MaxSpeed = speed;
            LoadTextures(device, ref content);
            old_ScaleX = old_ScaleY = scaleY = scaleX;
            scalingXfactor = (int)(scaleX * 0.1);
            scalingYfactor = (int)(scaleY * 0.1);
            InitializeQuads();
        }

        public float GetMaxSpeed()
        {
            return this.MaxSpeed;
        }

        /// <summary>
        /// Movement is speed times elapsed milliseconds; for example, speed 0.8 over 16 ms moves
        /// 12.8 pixels.
        /// </summary>
        public virtual void Update(ref GameTime gt)
        {
            projectile1.Update(ref hit, ref gt);

        	 spriteX  += this.m_dSpriteHorizSpeed * gt.ElapsedGameTime.Milliseconds;

			spriteY += this.m_dSpriteVertSpeed * gt.ElapsedGameTime.Milliseconds;

            // headfire boxes start at the inset, while other types are raised by a third of
            // scaleY. Max uses the absolute scale, so a leftward (negative) scale still gives a
            // positive width. For example, spriteX 100, scale 300 and inset 30 give X from 130 to
            // 400.
            if(ptype == ProjectileType.headfire) bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0);
            else bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - (scaleY / 3), 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);
 
            // The off-screen test applies only while live, so an exploding projectile past an edge
            // still finishes its animation before it is destroyed.
            if (projectile1.done && projectile_state == paction.exploding)
            {
                
                            DestroyProjectile();
       
            }
            else if ((this.spriteX > (Game1.xbound + scaleX) || this.spriteX < (Game1.left_xbound - Math.Abs(scaleX) ) || this.spriteY > Game1.ybound) && projectile_state == paction.live)
            {
              
                            DestroyProjectile();
       
            }
            
        }


        public virtual void UpdateSounds()
        {

        }


        public virtual void Draw(SpriteBatch drawBatch)
        {

            if (IsVisible)
            {
                int positionX;
                // The draw rectangle is offset by half the width, to the left when facing left and
                // to the right otherwise. The width is always positive, and mirroring comes from
                // facing.
                if (facing_left) positionX = (int)(spriteX - Math.Abs(scaleX / 2));
                else positionX = (int)(spriteX + (scaleX / 2));
                projectile1.DrawFrame(drawBatch, new Rectangle(positionX, (int)spriteY, (int)(Math.Abs(scaleX)), (int)(scaleY)), facing, tint, shadowsOn);
              
            }

     
        }

        /// <summary>
        /// Resets the animation to a continuous six-frame loop from frame 0 before positioning, so
        /// a reused projectile starts fresh.
        /// </summary>
        public virtual void Fire(Rectangle p1, float velocity, bool direction, bool shadows, bool superON)
        {
            SUPER_ON = superON;

            shadowsOn = shadows;

            if (shadowsOn) projectile1.ClearShadows();
            
            projectile_state = paction.live;

            projectile1.anim_type = TextureType.Continuous;

            projectile1.done = false;
            projectile1.FrameCount = 6;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 0;
            projectile1.anim_delay = 0;

            if (SUPER_ON)
            {
                // Integer halving, so damage 15 becomes 7. The size triples from scaleY, which
                // stays positive because only scaleX changes sign.
                this.projectile_damage /= 2;
                scaleX = scaleY = scaleY * 3;
                if (!direction) this.spriteX = p1.X - Math.Abs(scaleX / 3);
                else this.spriteX = p1.X - scaleX / 2;

            }
            else this.spriteX = p1.X;

            // headfire starts a third of the firer's rectangle height above p1.Y; star and the
            // other types start at p1.Y.
            if (ptype == ProjectileType.star) this.spriteY = p1.Y;
            else if (ptype == ProjectileType.headfire) this.spriteY = p1.Y - p1.Height / 3;
            else this.spriteY = p1.Y;

            // This first box always uses the raised form. Update recomputes it per type on the
            // next frame.
            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor - (scaleY / 3), 0);
            bb.Max = new Vector3(bb.Min.X + Math.Abs(scaleX) - scalingXfactor, bb.Min.Y + Math.Abs(scaleY) - scalingYfactor, 0);

            fired = true;

            IsVisible = true;

            // direction false means leftward: negative scale and speed, with a mirrored sprite.
            // Facing then derives facing_left and facing_right from the scale sign; Draw uses them
            // for its offset, and OnCollision passes facing_right to the target.
            if (direction == false)
            {
                if (scaleX > 0) scaleX *= -1;
                m_dSpriteHorizSpeed = -velocity;
                this.facing = SpriteEffects.FlipHorizontally;
            }
            else{
                if (scaleX < 0) scaleX *= -1;
                m_dSpriteHorizSpeed = velocity;
                this.facing = SpriteEffects.None;
            }

            Facing();

            // The looping instance is kept so DestroyProjectile, ExplodeProjectile and PauseSounds
            // can stop or pause it. It uses Game1's global volume, pitch and pan.
            myFireBallSound = projectile_sound.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, true);
        }


        /// <summary>
        /// Needs Fire to have run at least once, because it stops myFireBallSound. It clears flags,
        /// speeds and the hit counter, and restores the saved size and damage.
        /// </summary>
        public virtual void DestroyProjectile()
        {
            projectile_state = paction.dead;

            IsVisible = false;
            fired = false;
            shadowsOn = false;
			SUPER_ON = false;
            this.m_dSpriteVertSpeed = 0;
            this.m_dSpriteHorizSpeed = 0;
            hitCounter = 5;
			this.v_Speed = 0;

            scaleX = scaleY = old_ScaleX;
            projectile_damage = old_damage;

            myFireBallSound.Stop(true);
        }

        /// <summary>
        /// Swaps the loop for a one-shot explosion sound and plays frames 6 to 8 of 9 with a 300
        /// delay. Update destroys the projectile once the animation reports done. Speeds are not
        /// zeroed, so the projectile keeps drifting while it explodes.
        /// </summary>
        public virtual void ExplodeProjectile()
        {
            

            myFireBallSound.Stop(true);
            myFireBallSound = projectile_ExplodeSound.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
     
             
            projectile_state = paction.exploding;

            projectile1.anim_type = TextureType.Projectile;

            projectile1.FrameCount = 9;
            projectile1.frame_divider = projectile1.FrameCount - 1;
            projectile1.CurrentFrame = 6;
            projectile1.anim_delay = 300;
            projectile1.done = false;
        }

        /// <summary>
        /// Only live projectiles react, and hitCounter drops only on an intersection. A normal hit
        /// explodes the projectile, so its state leaves live and later calls do nothing, and it
        /// scores 50 points. A super hit stays live and scores 300 points each time, until the
        /// counter runs out.
        /// </summary>
        public virtual void OnCollision(ref player ob1)
        {
            if (projectile_state == projectile.paction.live)
            {
                if (bb.Intersects(ob1.bb))
                {     
                if (hitCounter-- > 0)   
                {                  
				int points = 50;

					if (!SUPER_ON)
					{
						ExplodeProjectile();
						ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum,points);
						
				}
					else
					{
						points = 300;
						ob1.TakeProjectileDamage(projectile_damage, facing_right, projectile_strength, playerNum,points);
					 
					}
                    } 

                }

            }



        }

        public virtual void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // With pname "fireball" the path is Content\graphics\fx\fireball\textures\fireball.
            // The animation timer is set to 100, and the sounds load afterward.
            projectile1.Load(device, ref content, fx_path + pname + "\\textures\\" + pname, 6, 3, 3, TextureType.Continuous, tint, new Vector2(1f, 6f),0);
            projectile1.anim_timer.SetTimer(100);
            LoadSound();
           
           
           
        }

        public virtual void LoadSound()
        {
            
            // Loads through Game1's static content manager, not the one passed to LoadTextures.
            projectile_sound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\fireballsound");
            projectile_ExplodeSound = Game1.content.Load<SoundEffect>(fx_path + pname + "\\sounds\\explode");
        }

        public void PauseSounds(bool pauseIt)
        {
            // Only a live projectile's loop is paused or resumed; an explosion sound keeps
            // playing.
            if (myFireBallSound != null && projectile_state == paction.live)
            {
                if (pauseIt) myFireBallSound.Pause();
                else myFireBallSound.Resume();
            }
        }

        public int GetConsumption()
        {
            return this.p_energy_consumption;
        }

        public void Dispose()
        {
        }
    }

}
