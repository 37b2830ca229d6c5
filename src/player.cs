/*
 * Implements a fighting-game character on top of gobjects. CreatePlayer sets per-character stats,
 * projectile pools and special moves, and LoadTextures fills the animation table indexed by
 * action. Update throttles UpdateSprite by Game1.current_Object_speed, then fills the shared
 * controller_state array either from the gamepad in UpdateInput or from the AI_Processor decision
 * logic, so bots and humans go through the same move code in UpdateSprite. UpdateSprite turns
 * controller_state, power, timers and request flags such as FIRE_PROJ or hold_done into
 * player_state, velocity, position and the two bounding boxes. Melee hits flow from OnCollision2
 * on the attacker through CalculateCombo into TakeDamage2 on the defender, projectiles report
 * through TakeProjectileDamage, and both end in CheckHealth, which sets KO.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    /// <summary>
    /// Much of the state is public and read directly by the opponent's player object in this class,
    /// for example bb2, hold_done, attacking, facing_right, spriteX and score_now, so changing how
    /// a field is kept affects the other player's logic as well as this one.
    /// </summary>
    public class player : gobjects
    {


        /// <summary>
        /// Upper bound for power. UpdateSprite clamps to it after regeneration, while a started
        /// attack only adds POWERUP_RATE if power is below it, so a hit at 299 can leave 302 until
        /// the next step's clamp.
        /// </summary>
        public const int MAX_POWER = 300;
        /// <summary>
        /// Power added by each started kick, skick, punch or spunch.
        /// </summary>
        public const int POWERUP_RATE = 3;
        /// <summary>
        /// Power regained per elapsed millisecond in UpdateSprite at multiplier 1: going from the
        /// starting 150 to MAX_POWER takes 150 / 0.013, about 11,538 ms summed over the steps that
        /// run UpdateSprite. Below 20 health the rate is 0.026 instead.
        /// </summary>
        public const float PTIME_RATE = 0.013f;
        /// <summary>
        /// Power cost of the counter block (sblock), charged when the AI chooses one while hurt and
        /// in TakeDamage2 when the rb and lb entries are both held.
        /// </summary>
        public const int S_PWR_ATTK_DRAIN = 100;
        /// <summary>
        /// Power cost of a jump made with the rt entry held; such a jump uses 23 instead of 17
        /// times player_stats[3].
        /// </summary>
        public const int P_JUMP_DRAIN = 70;
        /// <summary>
        /// Power drained on each step spent rushing, which happens while rt is held and the left
        /// stick is off centre.
        /// </summary>
        public const int R_DRAIN = 1;

        /// <summary>
        /// Names for sound_action; UpdateSounds reads the bool flags of the same names further
        /// down, not this enum.
        /// </summary>
        public enum sounds
        {
            jumped,
            punched,
            kicked,
            supered,
            hurting
            
        };

        /// <summary>
        /// Names the slots of player_stats. The code indexes speed (0), attack (2) and
        /// aggressiveness (8) through this enum, while slot 3, named power here, is read directly
        /// by the jump code and the AI jump check as the jump multiplier.
        /// </summary>
        public enum attributes
        {
            speed,
            defense,
            attack,
            power,
            jump,
            weight,
            vengeful,
            shyness,
            aggressiveness
        };

        public PlayerIndex player_num;
        public string character;

        /// <summary>
        /// Special-move meter starting at 150. UpdateSprite raises it over time and clamps it at
        /// MAX_POWER; projectiles, supers, powered jumps, rushing, counter blocks and powered
        /// chip-blocking spend it.
        /// </summary>
        public float power = 150;

        /// <summary>
        /// Size of the usable projectile pool: firing requires p_count below it, and only bullets
        /// slots with an index below it are released. CreatePlayer raises it for characters that
        /// fill several slots.
        /// </summary>
        public int MAX_PROJECTILE_COUNT = 1;
        /// <summary>
        /// Scale the combo text settles to. CalculateCombo sets combo_string_size to 2.5 on each
        /// counted hit and DrawComboString lowers it by 0.1 per draw while it is above this value,
        /// about ten draws.
        /// </summary>
        public float combo_string_sizeMAX = 1.5f;
        public float combo_string_size = 1.5f;
        public Vector3 comboPos;

        /// <summary>
        /// Throttle for the block sound: the damage methods clear it when they play the cue and
        /// Update sets it again once blockFXNow_Counter passes 100 ms, so rapid blocked hits
        /// produce one cue per roughly 100 ms.
        /// </summary>
        public bool CanPlayBlockFX = true;

        //**********************using for calculating with elapsed time********************************
        public double player_Speed_Counter = 0;
        /// <summary>
        /// Milliseconds since the block sound was last allowed; it is only consulted while
        /// CanPlayBlockFX is false.
        /// </summary>
        public double blockFXNow_Counter = 0;
        /// <summary>
        /// Milliseconds accumulated by Update; an AI decision runs only once this reaches the
        /// difficulty-dependent threshold in AI_Processor, which then resets it to 0.
        /// </summary>
        public double ai_Speed_Counter = 0;
        //*********************************************************************************************

        public int wins;
        /// <summary>
        /// Current match score. The opponent's TakeDamage2 adds to it through its ref score
        /// parameter, and TakeProjectileDamage adds pts to it; DestroyPlayer clears it, while
        /// ResetScores clears the totals kept across rounds.
        /// </summary>
        public int score_now;
        public int score_total;
        public int max_combo;
        /// <summary>
        /// Consecutive counted hits by this player. CalculateCombo and TakeProjectileDamage raise
        /// it, and UpdateSprite zeroes it once comboTimer runs out.
        /// </summary>
        public int combo_counter;
        public int old_combo_counter;

        /// <summary>
        /// Gamepad snapshots for UpdateInput's edge tests; m_PreviousGamePadState is replaced at
        /// the end of each connected read.
        /// </summary>
        public GamePadState currentState;
        public GamePadState m_PreviousGamePadState;

        /// <summary>
        /// Selects AI_Processor instead of UpdateInput in Update and decides in CreatePlayer
        /// whether the player joins Game1.Bots or Game1.Humans, so it has to be set before
        /// CreatePlayer runs.
        /// </summary>
        public bool AI = false;
        /// <summary>
        /// Go signal for the looping AI_Processor overload, which clears it after each decision.
        /// </summary>
        public bool UpdateAI = false;
        /// <summary>
        /// Set by TakeDamage2 when an AI player takes a hit; the next AI decision reacts by jumping
        /// and moving, then clears it.
        /// </summary>
        public bool aiHit = false;
        /// <summary>
        /// Alternates between the two buttons of the AI's close-range pattern, so consecutive
        /// decisions press different attacks.
        /// </summary>
        public bool aiAttk = false;
        public bool aiWayPoint = false;
        public GameTime gt;
        /// <summary>
        /// Set when UpdateSprite clamps the sprite to the floor and cleared whenever vertical speed
        /// is non-zero; running, specials, jumping and ground friction all depend on it.
        /// </summary>
        public bool touching_ground = false;
        public bool sjump = false;

        /// <summary>
        /// Requests raised by CheckSpecial, CheckSpecialEasy or ParseSpecial and consumed by
        /// UpdateSprite on a grounded step with action_done, which starts the matching animation
        /// and clears the flag.
        /// </summary>
        public bool FIRE_PROJ = false;
        public bool SPECIAL2ON = false;
        public bool SLIDEON = false;
        /// <summary>
        /// Set by TakeDamage2 when a counter block is paid for; UpdateSprite then performs the
        /// sblock lunge once and clears it.
        /// </summary>
        public bool SBLOCKON = false;
        public bool power_up = false;
        /// <summary>
        /// Recomputed on each UpdateSprite from player_state; the AI reads the human's value to
        /// choose between attacking and blocking.
        /// </summary>
        public bool attacking = false;
        public bool p_attacking = false;
        /// <summary>
        /// Passed by ref into the current animation's Update, which may set it; OnCollision2 only
        /// applies melee damage while it is true.
        /// </summary>
        public bool hit = false;
        public bool TAG = false;
        public bool KO = false;
        public bool WIN = false;
        public bool shadowOn = false;
        /// <summary>
        /// Turned on at the second counted hit and off when comboTimer runs out; it gates
        /// DrawComboString.
        /// </summary>
        public bool comboOn = false;
        /// <summary>
        /// Inactive players skip the sprite step in Update, get no AI decisions and are ignored as
        /// targets by OnCollision2.
        /// </summary>
        public bool active = false;
        /// <summary>
        /// Index into move_list of the special whose sequence CheckSpecial is tracking, or -1 while
        /// none is.
        /// </summary>
        public int activeMove = -1;

        /// <summary>
        /// Holds an int array and a bool array of ten entries each; only the parameterless
        /// constructor allocates them.
        /// </summary>
        public struct information
        {
            public int[] player_stats;
            public bool[] wave;
        }


        public Texture2D char_Action;

        #region TEXTURE OBJECTS

        /// <summary>
        /// One animation per action; LoadTextures loads each from the character's texture folder
        /// and stores it in the animations array at its action index.
        /// </summary>
        private AnimatedTexture RunTexture = new AnimatedTexture();
        private AnimatedTexture JumpTexture = new AnimatedTexture();
        private AnimatedTexture StandTexture = new AnimatedTexture();
        private AnimatedTexture PunchTexture = new AnimatedTexture();
        private AnimatedTexture SPunchTexture = new AnimatedTexture();
        private AnimatedTexture KickTexture = new AnimatedTexture();
        private AnimatedTexture SKickTexture = new AnimatedTexture();
        private AnimatedTexture BlockTexture = new AnimatedTexture();
        private AnimatedTexture DeathTexture = new AnimatedTexture();
        private AnimatedTexture HurtTexture = new AnimatedTexture();
        private AnimatedTexture StilljTexture = new AnimatedTexture();
        private AnimatedTexture FallTexture = new AnimatedTexture();
        private AnimatedTexture AirBTexture = new AnimatedTexture();
        private AnimatedTexture Sp1Texture = new AnimatedTexture();
        private AnimatedTexture Sp2Texture = new AnimatedTexture();
        private AnimatedTexture ComboTexture = new AnimatedTexture();
        private AnimatedTexture SBlockTexture = new AnimatedTexture();
        private AnimatedTexture WinTexture = new AnimatedTexture();

        /// <summary>
        /// Projectile of the default kind; CreatePlayer replaces it for single-projectile
        /// characters and adds it to bullets.
        /// </summary>
        projectile special1;
        /// <summary>
        /// Window for entering a special-move sequence; CheckSpecial restarts it on a step and
        /// drops all progress once it is done.
        /// </summary>
        public gtimer input_timer;
        /// <summary>
        /// Restarted by CalculateCombo on each counted hit; OnCollision2 applies melee damage only
        /// once it is done, which keeps one swing from landing on every overlapping step.
        /// </summary>
        public gtimer attackWindow;
        /// <summary>
        /// Window in which another X press chains into the combo animation; CalculateCombo sets and
        /// restarts it per hit, and UpdateSprite resets the combo when it runs out.
        /// </summary>
        public gtimer comboTimer;

        /// <summary>
        /// Animation that was current at the start of the last UpdateSprite; its shadow trail is
        /// cleared when the state changes while shadowOn is set.
        /// </summary>
        public AnimatedTexture OldAnimation;

        #endregion

        #region CHARACTER ACTION

        /// <summary>
        /// Current action. It indexes the animations array for update and draw, drives the
        /// attacking flag and picks the damage row in TakeDamage2 when this player is the attacker.
        /// </summary>
        public action player_state;

        #endregion

        public control pstate;
        /// <summary>
        /// One flag per control value, rewritten on each gamepad read or AI decision. It is the
        /// main input UpdateSprite and the special parsers read, which is how AI and gamepad
        /// control share all move code.
        /// </summary>
        public bool[] controller_state = new bool[25];
        /// <summary>
        /// Copy of controller_state taken at the end of each connected gamepad read.
        /// </summary>
        public bool[] prev_controller_state = new bool[25];

        /// <summary>
        /// Reset to 0 by UpdateInput when the right trigger is released.
        /// </summary>
        public int move_pos = 0;

        /// <summary>
        /// Named input sequence with a cursor into it; SetMPos moves the cursor.
        /// </summary>
        public struct move
        {
            public string name; 
            public control[,] sequence;
            public int move_pos;
            public int max;
            public void SetMPos(int num)
            {
                move_pos = num;
            }
        }

        /// <summary>
        /// Specials the character can perform. CreatePlayer adds the fireball entry first and a
        /// second entry for some characters, and the parsers walk the list by index.
        /// </summary>
        public List<Special> move_list = new List<Special>();
        /// <summary>
        /// Row 0 is read while facing right and row 1 while facing left; columns are the inputs in
        /// order, so facing right the fireball is down, down-right, right, then the p entry.
        /// </summary>
        public control[,] sp1_seq =
        {
            {control.down,control.downright,control.right,control.p},
            {control.down,control.downleft,control.left,control.p}   
        };

        /// <summary>
        /// Rising motion from forward to up, finished with p; CreatePlayer pairs it with the dragon
        /// and flower specials.
        /// </summary>
        public control[,] sp2_seq =
        {
            {control.right,control.upright,control.up,control.p},
            {control.left, control.upleft,control.up, control.p}   
        };

        /// <summary>
        /// Forward, down, down-forward, then k; CreatePlayer pairs it with the slide special.
        /// </summary>
        public control[,] sp3_seq =
        {
            {control.right,control.down,control.downright,control.k},
            {control.left,control.down, control.downleft, control.k}
        };

        public control[,] sp4_seq =
        {
            {control.right,control.upright,control.up,control.p},
            {control.left, control.upleft,control.up, control.p}   
        };

        /// <summary>
        /// Per-character multipliers indexed like attributes. CreatePlayer fills them, and they
        /// scale animation timing, run speed, jump height, damage dealt, combo windows and AI
        /// behaviour.
        /// </summary>
        public float[] player_stats = new float[9];


        /// <summary>
        /// Live projectiles, recounted by Update before each sprite step; firing requires it to be
        /// below MAX_PROJECTILE_COUNT.
        /// </summary>
        public int p_count = 0;
        public SoundEffect die;
        public SoundEffect fire;
        /// <summary>
        /// Last fire sound instance; a new one starts only when it is absent or stopped, so
        /// repeated fire commands do not stack the sound.
        /// </summary>
        public SoundEffectInstance fInstance;
        public SoundEffect hurtCue;
        public SoundEffect kickCue;
        public SoundEffect punchCue;
        public SoundEffect s_attackCue;
        public SoundEffect jumpCue;
        public SoundEffect winCue;
        public SoundEffect blockingCue;
      
        public sounds sound_action;

        /// <summary>
        /// Projectile pool. Slots are reused by finding the first dead one, and slot 0's speed and
        /// energy consumption are used for whichever slot fires.
        /// </summary>
        public List<projectile> bullets = new List<projectile>();

        public SoundEffectInstance myBlockingSoundFX;

        /// <summary>
        /// Upward speed subtracted from vertical speed at jump time; it is recomputed from
        /// player_stats[3] on each jump.
        /// </summary>
        public float JumpStrength = 50;
        public int jumpBoost = 10;

        public information p_info;

        /// <summary>
        /// Set on landing, so the fall animation restarts only on the first falling step of each
        /// airborne period, not on every step of the fall.
        /// </summary>
        public bool reset_jump_fall = false;

        public bool blocked;
        public bool comboed;
        public bool special;
        /// <summary>
        /// True while the right trigger is held, as detected by UpdateInput's edge test; while it
        /// is set on the ground, UpdateSprite parses specials instead of normal moves.
        /// </summary>
        public bool input_mode = false;
        /// <summary>
        /// Request to lower the player, set by a left-trigger press or by the AI and cleared on
        /// release or by ClearAI.
        /// </summary>
        public bool drop = false;
        /// <summary>
        /// False while blocking: UpdateSprite keeps the player in block or airb and skips normal
        /// moves until it is true again. UpdateInput sets it on right-shoulder release, the AI at
        /// the start of a decision once the human stops attacking, and TakeDamage2 when a hit
        /// lands.
        /// </summary>
        public bool hold_done = true;
        /// <summary>
        /// Copy of the current animation's done flag taken on each UpdateSprite; new moves,
        /// movement and jumps wait for it.
        /// </summary>
        public bool action_done = true;
        /// <summary>
        /// One-shot sound requests that UpdateSounds plays and then clears.
        /// </summary>
        public bool jumped;
        public bool punched;
        public bool spunched;
        public bool kicked;
        public bool skicked;
        public bool supered;
        public bool hurting;

        /// <summary>
        /// Press-edge latches: an attack starts only when its latch is true and then clears it, and
        /// UpdateInput sets it again once the button is seen released, so holding a button gives a
        /// single attack. The AI sets the latch itself when it presses.
        /// </summary>
        public bool Yreleased = true;
        public bool Xreleased = true;
        public bool Breleased = true;
        public bool Areleased = true;
        public bool StartReleased = true;
        public bool BackReleased = true;

        #region CONSTRUCTOR
        /// <summary>
        /// Sets up a stickman at the origin. It loads sounds immediately, so Game1.content must be
        /// usable before construction; the bounding boxes use the scale values as they stand here
        /// and are rebuilt on every UpdateSprite.
        /// </summary>
        public player()
        {
            spriteX = spriteY = 0;
            player_num = 0;
            character = "stickman";
            type = "player";
            p_info.player_stats = new int[10];
            p_info.wave = new bool[10];
            special1 = new projectile();
            // Windows for special input, hit spacing and combo chaining.
            input_timer = new gtimer(200);
            attackWindow = new gtimer(500);
            comboTimer = new gtimer(600);
            Facing();
            
            for (int i = 0; i < 20; i++)
                controller_state[i] = false;

            LoadSound();
            // bb is the inner box, inset by scalingXfactor and scalingYfactor on each side; bb2
            // covers the whole frame here until UpdateSprite rebuilds it with the scalingXfactor2
            // insets.
            bb = new BoundingBox(new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0), new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor, 0));
            bb2 = new BoundingBox(new Vector3(spriteX, spriteY, 0), new Vector3(spriteX + scaleX, spriteY + scaleY, 0));
        }

        /// <summary>
        /// Assigns only the pad and the timers: no character, sounds or animations are set, so
        /// CreatePlayer and LoadTextures have to run before the player is updated or drawn.
        /// </summary>
        public player(PlayerIndex pad_number)
        {
            player_num = pad_number;
            input_timer = new gtimer(200);
            attackWindow = new gtimer(500);
            comboTimer = new gtimer(600);
           
            for (int i = 0; i < 20; i++)
                controller_state[i] = false;
            bb = new BoundingBox(new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0), new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor, 0));
            bb2 = new BoundingBox(new Vector3(spriteX, spriteY, 0), new Vector3(spriteX + scaleX, spriteY + scaleY, 0));
        }

        /// <summary>
        /// Places the player with SetPos before LoadSound, so name must be the character's folder
        /// under char_path.
        /// </summary>
        public player(String name, PlayerIndex pad_number, int X, int Y, int orientation)
        {
            player_num = pad_number;
            character = name;
            type = "player";
            SetPos(X, Y,orientation);
            special1 = new projectile();
            // Special-input window of 300 here, against 200 in the other constructors.
            input_timer = new gtimer(300);
            attackWindow = new gtimer(500);
            comboTimer = new gtimer(600);
            

            for (int i = 0; i < 20; i++)
                controller_state[i] = false;

            LoadSound();
            bb = new BoundingBox(new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0), new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor, 0));
            bb2 = new BoundingBox(new Vector3(spriteX, spriteY, 0), new Vector3(spriteX + scaleX, spriteY + scaleY, 0));
        }

         /// <summary>
         /// Like the previous constructor, but it also tints the sprite and picks the initial
         /// projectile kind by character name; CreatePlayer replaces special1 again for most
         /// characters.
         /// </summary>
         public player(String name, PlayerIndex pad_number, int X, int Y, int orientation, Color pcolor)
        {
            player_num = pad_number;
            character = name;
            type = "player";
            tint = pcolor;
            SetPos(X, Y, orientation);

            input_timer = new gtimer(200);
            attackWindow = new gtimer(500);
            comboTimer = new gtimer(600);
            switch (name)
            {
                case "stickman":
                    special1 = new projectile();
                    break;
                case "bigguy":
                    special1 = new projectile("sparkles");
                    break;
                case "ant":
                    special1 = new projectile();
                    break;
                case "lily":
                    special1 = new projectile("sparkles");
                    break;
                default:
                    special1 = new projectile();
                    break;

            }


            for (int i = 0; i < 20; i++)
                controller_state[i] = false;

            LoadSound();
            bb = new BoundingBox(new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0), new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor, 0));
            bb2 = new BoundingBox(new Vector3(spriteX, spriteY, 0), new Vector3(spriteX + scaleX, spriteY + scaleY, 0));
        }
        
        #endregion
        
        /// <summary>
        /// Configures the character. It registers the player as bot or human, sets base stats and a
        /// 300-pixel sprite, then lets the character name override stats, sprite scale, projectile
        /// pool and a second special. Run it after construction and before LoadTextures, because
        /// LoadTextures reads player_stats[0] for animation timing and loads the projectiles in
        /// bullets. Each call adds to Game1's list, move_list and bullets, which only DestroyPlayer
        /// clears.
        /// </summary>
        public void CreatePlayer(String name, int X, int Y, int orientation, bool pactive, Color pcolor)
        {
            // The fireball entry is added before any other special; red stays unnamed unless a
            // case below instantiates it.
            Special green = new Special("fireball", sp1_seq);
            Special red = new Special();
            InitializeQuads();
            character = name;
            type = "player";
            tint = pcolor;
            if (AI)
            {
                Game1.Bots.Add(this);
            }
            else
                Game1.Humans.Add(this);

            //Normal stats 
            player_stats[0] = 1.0f; //SPEED
            player_stats[3] = 1.1f; //JUMPING
            player_stats[2] = 0.75f; //ATTACK
            player_state = action.stand;
            active = pactive;
            SetPos(X, Y, orientation);
            m_dSpriteHorizSpeed = 0;
            m_dSpriteVertSpeed = 0;

            // Default size: the inner inset is (int)(300 × 0.333333333) = 99 and the outer inset
            // (int)(99 × 0.7) = 69, so bb spans 102 pixels and bb2 162 pixels of the 300-pixel
            // frame.
            scaleY = scaleX = 300;
            scalingYfactor = scalingXfactor = (int)(Math.Abs(scaleX) * 0.333333333d);
            scalingYfactor2 = scalingXfactor2 = (int)(Math.Abs(scalingXfactor) * 0.70);

            move_list.Add(green);


            switch (name)
            {
                case "stickman":
                    // Single-projectile character: the fireball becomes bullets slot 0, whose
                    // consumption and speed the AI and the fire code read.
                    special1 = new projectile("fireball", 1.4f, 15, 13, 50, 300, ProjectileType.fireball, (int)player_num);
                    bullets.Add(special1);

                    player_stats[2] = 0.2f;
                    player_stats[8] = 0.5f;
                    player_stats[6] = 0.5f;

                    red.Instantiate("dragon", sp2_seq);
                    move_list.Add(red);
                    break;

                case "bigguy":
                    // The rock is built while scaleX is still 300; the 350 size and the separate X
                    // and Y insets set below only affect the body.
                    projectile rock = new stone("rock", 7.0f, 15, 10, 50, 300, ProjectileType.headfire, (int)player_num);
                    bullets.Add(rock);

                    scaleY = scaleX = 350;
                    scalingXfactor = (int)(scaleX * 0.30);
                    scalingYfactor = (int)(scaleX * 0.38);
                    scalingYfactor2 = scalingXfactor2 = (int)(Math.Abs(scalingXfactor) * 0.70);

                    player_stats[0] = 0.8f;
                    player_stats[3] = 1.15f;
                    player_stats[2] = 0.5f;
                    player_stats[8] = 0.7f;
                    player_stats[6] = 0.7f;
                    break;

                case "ant":
                    // Four star slots; their size argument is half of scaleX, 150 with the default
                    // 300 at this point.
                    MAX_PROJECTILE_COUNT = 4;
                    for (int i = 0; i < MAX_PROJECTILE_COUNT; i++)
                    {
                        projectile star = new star("star", 1.5f, 3, 10, 30, (int)(Math.Abs(scaleX) * 0.5), ProjectileType.star, (int)player_num);
                        bullets.Add(star);
                    }
                    player_stats[0] = 1.1f;
                    player_stats[3] = 1.1f;
                    player_stats[2] = 0.4f;
                    player_stats[8] = 0.6f;
                    player_stats[6] = 0.9f;
                    break;
                   
                case "guard":
                    
                    special1 = new projectile("fireball", 1.4f, 15, 12, 40, 300, ProjectileType.fireball, (int)player_num);
                    bullets.Add(special1);

                    // The second special here is the slide, matched by sp3_seq.
                    red.Instantiate("slide", sp3_seq);
                    move_list.Add(red);
                    player_stats[0] = 0.89f;
                    player_stats[8] = 0.8f;
                    player_stats[6] = 0.3f;
                    break;

                case "lily":
                    special1 = new projectile("slash", 1.1f, 12, 20, 20, (int)(scaleX * 1.2), ProjectileType.fireball, (int)player_num);
                    bullets.Add(special1);
                    
                    // For the 416-pixel size the insets become (int)(416 × 0.38) = 158 and
                    // (int)(158 × 0.7) = 110.
                    scaleY = scaleX = 416;

                    scalingYfactor = scalingXfactor = (int)(scaleX * 0.38);
                    scalingYfactor2 = scalingXfactor2 = (int)(Math.Abs(scalingXfactor) * 0.70);

                    player_stats[0] = 0.85f;
                    player_stats[3] = 1.15f;
                    player_stats[2] = 0.7f;
      
                    player_stats[8] = 0.5f;
                    player_stats[6] = 0.4f;
                    break;

                case "j-maik-bot":

                    // The size argument uses the default 300, because scaleX is changed only
                    // afterwards.
                    special1 = new projectile("redfireball", 1.2f, 13, 14, (int)(scaleX), ProjectileType.fireball, (int)player_num);
                    bullets.Add(special1);

                    scaleY = scaleX = 416;

                    scalingYfactor = scalingXfactor = (int)(scaleX * 0.38);
                    scalingYfactor2 = scalingXfactor2 = (int)(Math.Abs(scalingXfactor) * 0.70);

                    player_stats[0] = 0.9f;
                    player_stats[3] = 1.3f;
                    player_stats[2] = 0.6f;
                    player_stats[8] = 0.9f;
                    player_stats[6] = 0.1f;
                    break;

                case "stickgirl":
                    MAX_PROJECTILE_COUNT = 3;
                    for (int i = 0; i < MAX_PROJECTILE_COUNT; i++)
                    {
                        projectile star = new bullet("bullet", 1.1f, 13, 14, 5, (int)(scaleX), ProjectileType.star, (int)player_num);
                        bullets.Add(star);
                    }
                    player_stats[0] = 1.0f;
                    player_stats[3] = 1.2f;
                    player_stats[2] = 0.2f;
                    player_stats[8] = 0.3f;
                    player_stats[6] = 0.4f;

                    red.Instantiate("flower", sp2_seq);
                    move_list.Add(red);
                    break;

                case "fosforo":
                    MAX_PROJECTILE_COUNT = 4;
                    for (int i = 0; i < MAX_PROJECTILE_COUNT; i++)
                    {
                        projectile star = new flameball("flameball", 0.6f, 5, 16, 40, (int)(scaleY), ProjectileType.headfire, (int)player_num);
                        bullets.Add(star);
                    }
                    player_stats[0] = 1.0f;
                    player_stats[3] = 1.1f;
                    player_stats[2] = 0.4f;
                    player_stats[8] = 0.7f;
                    player_stats[6] = 1.0f;
                    break;

                case "bilto":
                    special1 = new bullet("bazooka", 0.9f, 5, 17, 40, (int)(scaleY), ProjectileType.headfire, (int)player_num);
                    bullets.Add(special1);
                    player_stats[0] = 0.83f;
                    player_stats[3] = 1.3f;
                    player_stats[2] = 0.52f;
                    player_stats[8] = 0.5f;
                    player_stats[6] = 0.3f;
                    break;

                case "queeve":
                    special1 = new cube("cube", 0.9f, 5, 15, 40, (int)(scaleY * 1.2), ProjectileType.headfire, (int)player_num);
                    bullets.Add(special1);
                    player_stats[0] = 1.2f;
                    player_stats[3] = 1.0f;
                    player_stats[2] = 0.25f;
                    player_stats[8] = 0.1f;
                    player_stats[6] = 0.1f;
                    break;

                case "yaatom":
                    MAX_PROJECTILE_COUNT = 2;
                    for (int i = 0; i < MAX_PROJECTILE_COUNT; i++)
                    {
                        // Two sword slots built with a size of (int)(300 × 1.1f) = 330, computed
                        // before the sprite grows to 350.
                        projectile star = new projectile("sword", 1.2f, 13, 17, (int)(scaleX * 1.1f), ProjectileType.headfire, (int)player_num);
                        bullets.Add(star);
                    }
                    scaleY = scaleX = 350;
                    scalingYfactor = scalingXfactor = (int)(scaleX * 0.38);
                    scalingYfactor2 = scalingXfactor2 = (int)(Math.Abs(scalingXfactor) * 0.70);
                    player_stats[0] = 1.1f;
                    player_stats[3] = 1.5f;
                    player_stats[2] = 0.7f;
                    player_stats[8] = 0.75f;
                    player_stats[6] = 0.9f;
                    break;

                default:
                    special1 = new projectile();
                    break;
            }

            for (int i = 0; i < 20; i++)
                controller_state[i] = false;
        }

        public void UpDatePlayerNum(PlayerIndex newPNUM)
        { 
            player_num = newPNUM;
        }

        /// <summary>
        /// Stops each projectile whose fire sound is playing; projectiles without a sound instance
        /// are skipped.
        /// </summary>
        public void StopFireballSoundFX()
        {
            foreach (projectile s in bullets)
                if (s.myFireBallSound != null)
                    if (s.myFireBallSound.State == SoundState.Playing)
                        s.myFireBallSound.Stop();
        }

        /// <summary>
        /// Clears the totals kept across rounds; score_now is cleared separately by DestroyPlayer.
        /// </summary>
        public void ResetScores()
        {
            wins = 0;
            max_combo = 0;
            score_total = 0;
        }

        /// <summary>
        /// Returns the player to an unconfigured state: clears the character, resets health to 100
        /// and power to 150, stops its sounds and rumble, disposes every projectile and empties
        /// bullets and move_list, so a later CreatePlayer starts from empty lists. wins and
        /// score_total are kept.
        /// </summary>
        public void DestroyPlayer()
        {
            character = null;
            active = false;
            tint = Color.White;
            health = 100;
            max_combo = 0;
            score_now = 0;
            v_Speed = 0;
            supered = false;
            power = 150;
            TAG = false;
            WIN = false;
            KO = false;
            StopFireballSoundFX();
            // Stop(true) ends the fire sound at once instead of letting it play out.
            if (fInstance != null)fInstance.Stop(true);

            GamePad.SetVibration(player_num, 0f, 0f);
            foreach (projectile proj in bullets)
                if(proj != null)
                    proj.Dispose();
            bullets.Clear();
            move_list.Clear();
        }

        ~player()
        {
            
        }

        #region PLAYER METHODS

        /// <summary>
        /// Loads this character's sounds from char_path + character + \sounds\ plus the shared
        /// block sound, so character must already be set.
        /// </summary>
        public void LoadSound()
        {
            try
            {
                die = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\dying");
                hurtCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\hurting");
                fire = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\fireball");
                kickCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\kick");
                punchCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\punch");
                jumpCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\jump");
                winCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\win");
                blockingCue = Game1.content.Load<SoundEffect>(@"Content\sounds\fx\blocksound");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Unactivate() { active = false; }

        /// <summary>
        /// The sign of orientation becomes the sign of scaleX, for example orientation -1 with
        /// scaleX 300 gives -300; the sign of scaleX is what marks the sprite as mirrored.
        /// </summary>
        public void SetPos(int X, int Y, int orientation)
        {
            spriteX = X;
            spriteY = Y;

            scaleX = Math.Abs(scaleX) * orientation;

            Facing();
        }

        /// <summary>
        /// Moves the sprite without touching scaleX or the facing.
        /// </summary>
        public void SetPos(int X, int Y)
        {
            spriteX = X;
            spriteY = Y;
        }

        /// <summary>
        /// Plays queued cues from an XACT sound bank and clears each request flag it handles, so
        /// each request gives one cue.
        /// </summary>
        public void UpdateSounds(SoundBank sbank)
        {
            if (jumped)
            {
                sbank.PlayCue("jump");
                jumped = false;
            }
            if(punched || spunched)
            {
                sbank.PlayCue("punch");
                punched = false;
                spunched = false;
            }
            if(kicked || skicked)
            {
            }
            if (hurting)
            {
                sbank.PlayCue("hurting");
                hurting = false;
            }
        }

        /// <summary>
        /// Loads every animation sheet and stores it by action in animations. Frame count and grid
        /// are set per sheet; the final number for run, punch, kick and their strong forms is
        /// divided by player_stats[0], so it shrinks as speed grows: run gives (int)(25 / 1.1) = 22
        /// at speed 1.1 and 31 at 0.8. Run this after CreatePlayer so stats and bullets are in
        /// place.
        /// </summary>
        public virtual void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // Twenty slots indexed by (int)action; actions without a sheet stay null.
            animations = new AnimatedTexture[20];
      
            RunTexture.Load(device, ref content, char_path + character + "\\textures\\run", 16, 4, 4, TextureType.Continuous, tint, (int)(25 / (player_stats[0])));
            JumpTexture.Load(device, ref content, char_path + character + "\\textures\\jump", 17, 4, 4, TextureType.Continuous, tint, 30);
            StandTexture.Load(device, ref content, char_path + character + "\\textures\\still", 16, 4, 4, TextureType.Continuous, tint, 30);
            PunchTexture.Load(device, ref content, char_path + character + "\\textures\\punch", 6, 3, 3, TextureType.Once, tint, new Vector2(3, 3), (int)(25 / (player_stats[0])));
            SPunchTexture.Load(device, ref content, char_path + character + "\\textures\\spunch", 17, 4, 4, TextureType.Once, tint, new Vector2(14, 15), (int)(25 / (player_stats[0])));
            KickTexture.Load(device, ref content, char_path + character + "\\textures\\kick", 6, 3, 3, TextureType.Once, tint, new Vector2(3, 3), (int)(35 / (player_stats[0])));
            SKickTexture.Load(device, ref content, char_path + character + "\\textures\\skick", 17, 4, 4, TextureType.Once, tint, new Vector2(13, 15), (int)(30 / (player_stats[0])));
            // Block scales the other way, 10 × speed, so it grows with speed.
            BlockTexture.Load(device, ref content, char_path + character + "\\textures\\block", 5, 3, 3, TextureType.Hold, tint, (int)(10 * (player_stats[0])));
            DeathTexture.Load(device, ref content, char_path + character + "\\textures\\death", 17, 4, 4, TextureType.Hold, tint, 50);
            HurtTexture.Load(device, ref content, char_path + character + "\\textures\\hurt", 5, 3, 3, TextureType.Once, tint, 40);
            StilljTexture.Load(device, ref content, char_path + character + "\\textures\\stilljump", 7, 3, 3, TextureType.Hold, tint, 30);
            FallTexture.Load(device, ref content, char_path + character + "\\textures\\falling", 6, 3, 3, TextureType.Continuous, tint, 30);
            AirBTexture.Load(device, ref content, char_path + character + "\\textures\\airblock", 4, 3, 3, TextureType.Hold, tint);
            Sp1Texture.Load(device, ref content, char_path + character + "\\textures\\special1", 16, 4, 4, TextureType.OnceHold, tint, 30);
            Sp2Texture.Load(device, ref content, char_path + character + "\\textures\\special2", 16, 4, 4, TextureType.Once, tint, new Vector2(2,11), 30);
            // The combo and sblock entries load the same combo sheet and differ only in the final
            // number, 500 against 700.
            ComboTexture.Load(device, ref content, char_path + character + "\\textures\\combo", 4, 3, 1, TextureType.Combo, tint, new Vector2(0,2), 500);
            SBlockTexture.Load(device, ref content, char_path + character + "\\textures\\combo", 4, 3, 1, TextureType.Combo, tint, new Vector2(0, 2), 700);
            WinTexture.Load(device, ref content, char_path + character + "\\textures\\win", 37, 6, 6, TextureType.Hold, tint, 50);

            animations[(int)action.run] = RunTexture;
            animations[(int)action.jump] = JumpTexture;
            animations[(int)action.stand] = StandTexture;
            animations[(int)action.punch] = PunchTexture;
            animations[(int)action.spunch] = SPunchTexture;
            animations[(int)action.kick] = KickTexture;
            animations[(int)action.skick] = SKickTexture;
            animations[(int)action.block] = BlockTexture;
            animations[(int)action.death] = DeathTexture;
            animations[(int)action.hurt] = HurtTexture;
            animations[(int)action.stillj] = StilljTexture;
            animations[(int)action.fall] = FallTexture;
            animations[(int)action.airb] = AirBTexture;
            animations[(int)action.sp1] = Sp1Texture;
            animations[(int)action.sp2] = Sp2Texture;
            animations[(int)action.combo] = ComboTexture;
            animations[(int)action.sblock] = SBlockTexture;
            animations[(int)action.win] = WinTexture;

            LoadSound();
            // Projectiles start dead, so the whole pool is free and p_count starts at 0.
            foreach (projectile proj in bullets)
            {
                proj.LoadTextures(device, ref content);
                proj.projectile_state = projectile.paction.dead;
            }
            // UpdateSprite polls sp1's done flag to release a projectile, so it must start false.
            animations[(int)action.sp1].done = false;
            animations[(int)action.death].Start_Animation();
            animations[(int)action.win].Start_Animation();
        }

        public void PauseSounds(bool pauseIt)
        {
            foreach (projectile proj in bullets)
                proj.PauseSounds(pauseIt);
        }

        /// <summary>
        /// Handles a depleted health bar: in Practice mode health refills to 100, otherwise KO is
        /// set and the death sound plays, after which UpdateSprite switches to the death animation.
        /// </summary>
        public void CheckHealth()
        {
            if (health <= 0)
            {

                if (Game1.Gtype == GameType.Practice)
                    health = 100;
                else
                {
                    KO = true;
                    die.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                }
            }
        }

        /// <summary>
        /// Predicate for bullets.FindIndex; it selects the first dead, and so free, projectile
        /// slot.
        /// </summary>
        public static bool ProjectileState(projectile pj)
        { 
            return pj.projectile_state == projectile.paction.dead;
        }

        /// <summary>
        /// Drops every AI button and any block hold, so a bot stands idle.
        /// </summary>
        public void ClearAI()
        {

            for (int i = 0; i < controller_state.Length; i++)
                controller_state[i] = false;
            hold_done = true;
            drop = false;
        }

        /// <summary>
        /// Looping form of the bot logic in AI_Processor(ref GameTime). Each pass does work only
        /// while UpdateAI is true; once ai_Speed_Counter reaches the threshold it clears UpdateAI
        /// and makes one decision, so each raise of the flag yields at most one decision, and below
        /// the threshold it loops again with the flag still set. It returns only when
        /// Game1.match_victory is seen during a decision.
        /// </summary>
        public void AI_Processor() { 

            while (true)
            {
                if (UpdateAI)
                {
                    Random rnd = new Random();
                    int luck = rnd.Next(1, 9);

                    // Same decision period as the per-frame overload.
                    if (ai_Speed_Counter >= 900 - (Game1.GameDifficulty * 75 - 27 * Game1.roster_Position))
                    {
                        ai_Speed_Counter = 0;
                        UpdateAI = false;
                    }
                    else
                        continue;
 
                    if (!hold_done && !Game1.Humans[0].attacking)
                        hold_done = true;

                    for (int i = 0; i < controller_state.Length; i++)
                        controller_state[i] = false;



                    // Ends the loop for good once the match is won.
                    if (Game1.match_victory)
                        return;

                    bool lucky = luck <= Game1.GameDifficulty + 1;

                    if (player_state == action.hurt && power >= S_PWR_ATTK_DRAIN && lucky)
                    {
                        power -= S_PWR_ATTK_DRAIN;
                        hold_done = false;
                        controller_state[(int)control.rt] = true;
                        player_state = action.sblock;
                        aiHit = false;
                    }


                    if (action_done)
                    {
                        float px = 0, py = 0;

                        Game1.Humans[0].GetPosition(out px, out py);
                        float distanceX = Math.Abs(px - spriteX);
             
                        if (px < spriteX)
                        {
                            scaleX = -Math.Abs(scaleX);
                            Facing();

                        }
                        else
                        {
                            scaleX = Math.Abs(scaleX);
                            Facing();
                        }

                        float aggresiveness = (1 - health / 100 + player_stats[(int)attributes.aggressiveness]) / 2;
                        if (lucky && !aiHit)
                        {
                            if (px + Math.Abs(Game1.Humans[0].scaleX / 2) < spriteX && (distanceX > 225 / (aggresiveness + 0.1f) || distanceX < (Math.Abs(scaleX))))
                            {
                                if (health < 30 && player_stats[(int)attributes.aggressiveness] < 0.5)
                                    controller_state[(int)control.r] = true; 
                                else
                                    controller_state[(int)control.l] = true; 
                            }
                            else if (px - Math.Abs(Game1.Humans[0].scaleX / 2) > spriteX && (distanceX > 225 / (aggresiveness + 0.1f) || distanceX < (Math.Abs(scaleX))))
                            {
                                if (health < 30 && player_stats[(int)attributes.aggressiveness] < 0.5)
                                    controller_state[(int)control.l] = true; 
                                else
                                    controller_state[(int)control.r] = true;  
                            }
                        }
        
                        if (py < (spriteY + scaleY / 2) && (py > (spriteY - scaleY * 1.5f)) && DistanceX(px) > Math.Abs(scaleX * (4 * (1 - player_stats[(int)attributes.aggressiveness]))))
                        {
                            if (power >= 250 && p_count < MAX_PROJECTILE_COUNT && rnd.Next(4, 9) < Game1.GameDifficulty)
                            {
                                player_state = action.sp1;
                                animations[(int)player_state].Start_Animation();
                                if (fInstance == null || fInstance.State == SoundState.Stopped)
                                    fInstance = fire.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                                input_mode = false;
                                supered = true;
                            }
                            else if (power >= bullets[0].GetConsumption() && p_count < MAX_PROJECTILE_COUNT && rnd.Next(2, 9) < Game1.GameDifficulty)
                            {
                                player_state = action.sp1;
                                animations[(int)player_state].Start_Animation();
                                if (fInstance == null || fInstance.State == SoundState.Stopped)
                                    fInstance = fire.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                                input_mode = false;
                            }
                            else
                            {
                                controller_state[rnd.Next(8, 12)] = true;
                            }
                        }


                        if (lucky)
                        {
                            if (py > spriteY + scaleY)
                            {
                                drop = true;
                            }
                            else if (py < (spriteY - scaleY / 2))
                            {
                                if (drop)
                                    drop = false;

                                controller_state[(int)control.up] = true;
                                if (power >= P_JUMP_DRAIN)
                                {
                                    if ((float)(spriteY - scaleY * 1.2 * player_stats[3] / Game1.GRAVITY) > py)
                                        controller_state[(int)control.rt] = true;
                                }
                                else
                                {
                                    controller_state[rnd.Next(8, 12)] = true;
                                }

                            }
                        }

                        if (aiHit)
                        {
                            aiAttk = false;
                            aiHit = false;

                            if (Game1.GameDifficulty > 3 && health < 90)
                                controller_state[(int)control.rt] = true;

                            controller_state[(int)control.up] = true; 
                            if (px < spriteX)
                            {
                                if (player_stats[(int)attributes.aggressiveness] > 0.6)
                                    controller_state[(int)control.l] = true;
                                else
                                    controller_state[(int)control.r] = true;
                            }
                            else if (px > spriteX)
                            {
                                if (player_stats[(int)attributes.aggressiveness] > 0.6)
                                    controller_state[(int)control.r] = true; 
                                else
                                    controller_state[(int)control.l] = true;  
                            }
                        }
                        else if (Game1.Humans[0].bb2.Intersects(bb2))
                        {
                            if (!Game1.Humans[0].attacking)
                            {
                                if (lucky)
                                {
                                    if (aggresiveness < 0.25)
                                    {
                                        if (aiAttk)
                                        {
                                            controller_state[(int)control.a] = true;
                                            Areleased = true;
                                            aiAttk = false;
                                        }
                                        else
                                        {
                                            controller_state[(int)control.x] = true;
                                            Xreleased = true;
                                            aiAttk = true;
                                        }
                                    }
                                    else if (aggresiveness < 0.5)
                                    {
                                        if (aiAttk)
                                        {
                                            controller_state[(int)control.x] = true;
                                            Xreleased = true;
                                            aiAttk = false;
                                        }
                                        else
                                        {
                                            controller_state[(int)control.a] = true;
                                            Areleased = true;
                                            aiAttk = true;
                                        }
                                    }
                                    else if (aggresiveness < 0.75)
                                    {
                                        if (aiAttk)
                                        {
                                            controller_state[(int)control.y] = true;
                                            Yreleased = true;
                                            aiAttk = false;
                                        }
                                        else
                                        {
                                            controller_state[(int)control.x] = true;
                                            Xreleased = true;
                                            aiAttk = true;
                                        }
                                    }
                                    else
                                    {
                                        if (aiAttk)
                                        {
                                            controller_state[(int)control.b] = true;
                                            Breleased = true;
                                            aiAttk = false;
                                        }
                                        else
                                        {
                                            controller_state[(int)control.a] = true;
                                            Areleased = true;
                                            aiAttk = true;
                                        }
                                    }
                                }
                                else
                                {
                                    controller_state[rnd.Next(0, 6)] = true;
                                    
                                }
                            }
                            else
                            {
                                if (lucky && facing_right != Game1.Humans[0].facing_right)
                                    hold_done = false; 
                                else
                                    controller_state[rnd.Next(0, 6)] = true;
                            }
                        }
                        if (Game1.Humans[0].p_count > 0 && lucky)
                            foreach (projectile proj in Game1.Humans[0].bullets)
                            { 
                                if (proj.projectile_state == projectile.paction.live)
                                { 
                                    if (proj.facing_left == this.facing_right)//Approaching
                                    { 
                                        int shield = rnd.Next(0, 3);
                                        if (shield == 0) 
                                            hold_done = false; 
                                        else if (shield == 1)
                                            controller_state[(int)control.up] = true;
                                        else
                                            drop = true;
                                    }
                                }
                                else
                                    controller_state[rnd.Next(0, 6)] = true;
                                
                            }
                    }
                }

            }//while
        }

        /******************AI PROCESSOR**************************/
        public void AI_Processor(ref GameTime gt)
        {
            // Makes one bot decision per ai_Speed_Counter period by writing controller_state,
            // which UpdateSprite then reads like gamepad input. All of its position and attack
            // checks target Game1.Humans[0]. luck is 1 to 8, because Next excludes its upper
            // bound.
            Random rnd = new Random();
            int luck = rnd.Next(1, 9);
            


            // The period shrinks with difficulty and grows with roster position: difficulty 4 at
            // roster position 2 gives 900 - (300 - 54) = 654 ms of accumulated time.
            if (ai_Speed_Counter >= 900 - (Game1.GameDifficulty * 75 - 27 * Game1.roster_Position))
                ai_Speed_Counter = 0;
            else
                return;

            // Releases a held block as soon as the human stops attacking.
            if (!hold_done && !Game1.Humans[0].attacking)
                hold_done = true;

            // Every button starts released in each decision, so an AI press lasts until the next
            // decision.
            for (int i = 0; i < controller_state.Length; i++)
                controller_state[i] = false;

            if (Game1.match_victory)
                return;
         
            // Chance of acting deliberately is luck ≤ difficulty + 1; difficulty 3 lets luck 1 to
            // 4 through, 4 of 8 values or 50%.
            bool lucky = luck <= Game1.GameDifficulty + 1;

            // While hurt, a lucky bot with at least 100 power buys a counter block: it pays the
            // cost, holds rt with hold_done false and switches straight to sblock.
            if (player_state == action.hurt && power >= S_PWR_ATTK_DRAIN && lucky)
            {
                power -= S_PWR_ATTK_DRAIN;
                hold_done = false;
                controller_state[(int)control.rt] = true;
                player_state = action.sblock;
                aiHit = false;
            }

            // Steering and attacks are chosen only once the previous animation has finished.
            if (action_done)
            {
                float px = 0, py = 0;

                Game1.Humans[0].GetPosition(out px, out py);
                float distanceX = Math.Abs(px - spriteX);

                // Turns to face the human by setting the sign of scaleX.
                if (px < spriteX)
                {
                    scaleX = -Math.Abs(scaleX);
                    Facing();

                }
                else
                {
                    scaleX = Math.Abs(scaleX);
                    Facing();
                }

                // Half the sum of missing health and the aggressiveness stat; with health 100 and
                // a stat of 0.5 it is (1 - 1 + 0.5) / 2 = 0.25, and it grows as health drops.
                float aggresiveness = (1 - health / 100 + player_stats[(int)attributes.aggressiveness]) / 2;
                if (lucky && !aiHit)
                {
                    // Walks toward the human when far away or overlapping. The far limit is 225 /
                    // (aggresiveness + 0.1), about 643 pixels at 0.25, and near means closer than
                    // the bot's own width. Below 30 health a bot whose aggressiveness stat is
                    // under 0.5 walks away instead.
                    if (px + Math.Abs(Game1.Humans[0].scaleX / 2) < spriteX && (distanceX > 225 / (aggresiveness + 0.1f) || distanceX < (Math.Abs(scaleX))))
                    {
                        if (health < 30 && player_stats[(int)attributes.aggressiveness] < 0.5)
                            controller_state[(int)control.r] = true; 
                        else
                            controller_state[(int)control.l] = true; 
                    }
                    else if (px - Math.Abs(Game1.Humans[0].scaleX / 2) > spriteX && (distanceX > 225 / (aggresiveness + 0.1f) || distanceX < (Math.Abs(scaleX))))
                    {
                        if (health < 30 && player_stats[(int)attributes.aggressiveness] < 0.5)
                            controller_state[(int)control.l] = true; 
                        else
                            controller_state[(int)control.r] = true;  
                    }
                }
 
                // Ranged option: used when the human is roughly level (less than half a sprite
                // height below and less than 1.5 heights above) and farther than |scaleX| × 4 × (1
                // - aggressiveness stat), for example 300 × 4 × 0.5 = 600 pixels.
                if (py < (spriteY + scaleY / 2) && (py > (spriteY - scaleY * 1.5f)) && DistanceX(px) > Math.Abs(scaleX * (4 * (1 - player_stats[(int)attributes.aggressiveness]))))
                {
                    // Super fireball with 250 power; rnd.Next(4, 9) < difficulty means difficulty
                    // 5 succeeds only on a 4, one chance in five, and difficulty 4 or lower never
                    // does.
                    if (power >= 250 && p_count < MAX_PROJECTILE_COUNT && rnd.Next(4, 9) < Game1.GameDifficulty)
                    {
                        player_state = action.sp1;
                        animations[(int)player_state].Start_Animation();
                        if (fInstance == null || fInstance.State == SoundState.Stopped)
                            fInstance = fire.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        input_mode = false;
                        // supered makes the later release in UpdateSprite spend the 250 and start
                        // the super.
                        supered = true;
                    }
                    else if (power >= bullets[0].GetConsumption() && p_count < MAX_PROJECTILE_COUNT && rnd.Next(2, 9) < Game1.GameDifficulty)
                    {
                        player_state = action.sp1;
                        animations[(int)player_state].Start_Animation();
                        if (fInstance == null || fInstance.State == SoundState.Stopped)
                            fInstance = fire.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        input_mode = false;
                    }
                    else
                    {
                        // Otherwise presses one random control whose index is 8 through 11.
                        controller_state[rnd.Next(8, 12)] = true;
                    }
                }

                // Vertical chasing: a human more than a sprite height below sets drop, and one
                // more than half a height above triggers a jump. With enough power the jump is
                // powered (rt) when the human is above spriteY - scaleY × 1.2 × player_stats[3] /
                // GRAVITY; without it, a random control from 8 to 11 is pressed.
                if (lucky)
                {
                    if (py > spriteY + scaleY)
                    {
                        drop = true;
                    }
                    else if (py < (spriteY - scaleY / 2))
                    {
                        if (drop)
                            drop = false;

                        controller_state[(int)control.up] = true;
                        if (power >= P_JUMP_DRAIN)
                        {
                            if ((float)(spriteY - scaleY * 1.2 * player_stats[3] / Game1.GRAVITY) > py)
                                controller_state[(int)control.rt] = true;
                        }
                        else
                        {
                              controller_state[rnd.Next(8, 12)] = true;
                        }

                    }
                }

                // Reaction to a hit since the last decision: it holds rt when difficulty is above
                // 3 and health under 90, jumps, and moves toward the human if the aggressiveness
                // stat is above 0.6, away otherwise.
                if (aiHit)
                {
                    aiAttk = false;
                    aiHit = false;

                    if (Game1.GameDifficulty > 3 && health < 90)
                        controller_state[(int)control.rt] = true;

                    controller_state[(int)control.up] = true;

                    if (px < spriteX)
                    {
                        if (player_stats[(int)attributes.aggressiveness] > 0.6)
                            controller_state[(int)control.l] = true;
                        else
                            controller_state[(int)control.r] = true;
                    }
                    else if (px > spriteX)
                    {
                        if (player_stats[(int)attributes.aggressiveness] > 0.6)
                            controller_state[(int)control.r] = true; 
                        else
                            controller_state[(int)control.l] = true;  
                    }
                }
                else if (Game1.Humans[0].bb2.Intersects(bb2))
                {
                    if (!Game1.Humans[0].attacking)
                    {
                        if (lucky)
                        {
                            // Two-hit patterns chosen by aggresiveness band, alternating through
                            // aiAttk: below 0.25 X then A, below 0.5 A then X, below 0.75 X then
                            // Y, otherwise A then B. Setting the released latch is what lets
                            // UpdateSprite accept the AI's press.
                            if (aggresiveness < 0.25)
                            {
                                if (aiAttk)
                                {
                                    controller_state[(int)control.a] = true;
                                    Areleased = true;
                                    aiAttk = false;
                                }
                                else
                                {
                                    controller_state[(int)control.x] = true;
                                    Xreleased = true;
                                    aiAttk = true;
                                }
                            }
                            else if (aggresiveness < 0.5)
                            {
                                if (aiAttk)
                                {
                                    controller_state[(int)control.x] = true;
                                    Xreleased = true;
                                    aiAttk = false;
                                }
                                else
                                {
                                    controller_state[(int)control.a] = true;
                                    Areleased = true;
                                    aiAttk = true;
                                }
                            }
                            else if (aggresiveness < 0.75)
                            {
                                if (aiAttk)
                                {
                                    controller_state[(int)control.y] = true;
                                    Yreleased = true;
                                    aiAttk = false;
                                }
                                else
                                {
                                    controller_state[(int)control.x] = true;
                                    Xreleased = true;
                                    aiAttk = true;
                                }
                            }
                            else
                            {
                                if (aiAttk)
                                {
                                    controller_state[(int)control.b] = true;
                                    Breleased = true;
                                    aiAttk = false;
                                }
                                else
                                {
                                    controller_state[(int)control.a] = true;
                                    Areleased = true;
                                    aiAttk = true;
                                }
                            }
                        }
                        else
                        {
                             // An unlucky decision presses a random control whose index is 0
                             // through 5.
                             controller_state[rnd.Next(0, 6)] = true;
                            
                        }
                    }
                    else
                    {
                        // Against an attacking human the bot blocks only when lucky and facing the
                        // opposite way to the human; otherwise it presses at random.
                        if (lucky && facing_right != Game1.Humans[0].facing_right)
                            hold_done = false; 
                        else
                            controller_state[rnd.Next(0, 6)] = true;
                    }
                }
                // Projectile defence: for each live human projectile whose facing_left equals this
                // bot's facing_right, it picks block, jump or drop with equal odds; each non-live
                // slot in the list adds a random press from 0 to 5 instead.
                if (Game1.Humans[0].p_count > 0 && lucky)
                    foreach (projectile proj in Game1.Humans[0].bullets)
                    { 
                        if (proj.projectile_state == projectile.paction.live)
                        { 
                            if (proj.facing_left == this.facing_right)//Approaching
                            { 
                                int shield = rnd.Next(0, 3);
                                if (shield == 0) 
                                    hold_done = false; 
                                else if (shield == 1)
                                    controller_state[(int)control.up] = true;
                                else
                                    drop = true;
                            }
                        }
                        else
                             controller_state[rnd.Next(0, 6)] = true;
                        
                    }
            }
        }

        public bool CloseProximity(Point target)
        {
            return false;

        }

        public void GetPosition(out float x, out float y)
        {
            x = spriteX;
            y = spriteY;
        }

        /******************UPDATE********************************/
        //Contains the speed and current animation of the sprite object
        public void Update(ref GameState s, ref GameTime gt)
        {
            // Per-frame entry. The sprite step (projectiles, UpdateSprite, timers) runs only when
            // player_Speed_Counter reaches Game1.current_Object_speed and the state is PlayGame or
            // PreGame with the player active. Outside PreGame, input is gathered on every frame:
            // from AI_Processor for an active, non-KO AI player outside the pause menu, otherwise
            // from the gamepad.
            try
            {
                player_Speed_Counter += gt.ElapsedGameTime.Milliseconds;
                blockFXNow_Counter += gt.ElapsedGameTime.Milliseconds;
                if (blockFXNow_Counter > Double.MaxValue)
                    blockFXNow_Counter = 0;

                // Re-enables the block sound 100 ms after it was last played.
                if (!CanPlayBlockFX)
                {
                    if (blockFXNow_Counter > 100)
                    {
                        CanPlayBlockFX = true;
                        blockFXNow_Counter = 0;
                    }
                }

                ai_Speed_Counter += gt.ElapsedGameTime.Milliseconds;
                if (player_Speed_Counter >= Game1.current_Object_speed)
                {
                    player_Speed_Counter = 0;

                    if ((s == GameState.PlayGame || s == GameState.PreGame) && active)
                    {
                        // p_count is rebuilt from projectile states after each projectile update,
                        // so UpdateSprite sees slots that died on this step as free.
                        p_count = 0;
                        foreach (projectile proj in bullets)
                        {
                            proj.Update(ref gt);
                            if (proj.projectile_state == projectile.paction.live)
                                p_count++;
                            
                        }
                        UpdateSprite(ref gt);
                        input_timer.Update(ref gt);
                        attackWindow.Update(ref gt);
                        comboTimer.Update(ref gt);
                    }
                }

                if (s != GameState.PreGame)
                    if (AI && active && !KO && s != GameState.PauseMenu)
                        AI_Processor(ref gt);
                    else
                        UpdateInput();//Updates base on user input
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /******************END UPDATE**************************/

        public void SlowDown()
        {
            // Moves speed toward zero by Game1.FRICTION and snaps anything within ±1 to 0, so the
            // sprite does not creep.
            if (m_dSpriteHorizSpeed < 0)
                m_dSpriteHorizSpeed += Game1.FRICTION;
            if (m_dSpriteHorizSpeed > 0)
                m_dSpriteHorizSpeed -= Game1.FRICTION;
            if (m_dSpriteHorizSpeed <= 1 && m_dSpriteHorizSpeed >= -1)
                m_dSpriteHorizSpeed = 0;
        }

        /// <summary>
        /// Same friction step as the parameterless overload.
        /// </summary>
        public void SlowDown(ref GameTime gt)
        {
            if (m_dSpriteHorizSpeed < 0)
                m_dSpriteHorizSpeed += Game1.FRICTION;
            if (m_dSpriteHorizSpeed > 0)
                m_dSpriteHorizSpeed -= Game1.FRICTION;
            if (m_dSpriteHorizSpeed <= 1 && m_dSpriteHorizSpeed >= -1)
                m_dSpriteHorizSpeed = 0;
        }

        /// <summary>
        /// Friction step with a given amount, whose snap band equals that amount: with friction 2,
        /// a speed of 5 becomes 3, and 3 becomes 1, which is then snapped to 0.
        /// </summary>
        public void SlowDown(float friction)
        {
            if (m_dSpriteHorizSpeed < 0)
                m_dSpriteHorizSpeed += friction;
            else if (m_dSpriteHorizSpeed > 0)
                m_dSpriteHorizSpeed -= friction;
            if (m_dSpriteHorizSpeed <= friction && m_dSpriteHorizSpeed >= -friction)
                m_dSpriteHorizSpeed = 0;
        }


        /// <summary>
        /// Advances one sprite step: ends lapsed combos, animates, picks the state from KO, WIN,
        /// hurt, specials or buttons, regenerates power, moves, applies gravity and bounds, and
        /// rebuilds the boxes and the draw rectangle that other methods read.
        /// </summary>
        private void UpdateSprite(ref GameTime gt)
        {
            // Speed gained per step while a direction is held; MaxSpeed caps the sum.
            int ACCEL = 5;
            int pro_index = -1;
            // Regeneration multiplier: 1 normally, 15 for humans in super mode.
            float state = 1;
            
            //For combos
            if (comboTimer.TimerDone())
            {
                // When the combo window lapses, the hit count and the combo animation position go
                // back to 0 and the window restarts, so the next hit begins a new combo.
                combo_counter = animations[(int)action.combo].combo_pos = 0;
                comboTimer.StartTimer();
                comboOn = false;
            }


            // OldAnimation lets the state changes below clear the previous animation's shadow
            // trail.
            if (OldAnimation != animations[(int)player_state])
                OldAnimation = animations[(int)player_state];

            
            // The animation may set hit here, which OnCollision2 then uses to apply melee damage.
            animations[(int)player_state].Update(ref hit, ref gt);

            action_done = animations[(int)player_state].done;

            if (player_state == action.kick || player_state == action.punch || player_state == action.spunch || 
                player_state == action.skick || player_state == action.super || player_state == action.sp1 ||
                player_state == action.combo || player_state == action.sblock)
                attacking = true;
            else
                attacking = false;

            // KO overrides everything else: death animation, ground friction and no input.
            if (KO)
            {
                player_state = action.death;
                if (touching_ground)
                    SlowDown(ref gt);
            }
            else if(WIN && action_done && touching_ground)
            {
                // WIN waits for the current action to finish on the ground before switching to the
                // win animation.
                player_state = action.win;
                SlowDown(ref gt);
            }
            else
            {
                // Ground friction is applied on every step, before any new acceleration below.
                if (touching_ground)
                    SlowDown(Game1.FRICTION);


                if (power < MAX_POWER)
                {
                    state = 1.0f;

                    if(Game1.superModeON && !AI)
                        state = 15;

                    // Power per millisecond doubles below 20 health: on a 16 ms step with
                    // multiplier 1 it is 0.416 instead of 0.208.
                    if (health < 20)
                        power += 0.026f * state * gt.ElapsedGameTime.Milliseconds;
                    else
                        power += PTIME_RATE * state * gt.ElapsedGameTime.Milliseconds;

                    if (power < 0)
                        power = 0;
                }

                if (power > MAX_POWER)
                    power = MAX_POWER;


                // Counter-block lunge: when TakeDamage2 has paid for a counter (SBLOCKON) and rt
                // is held with a block hold during hurt, the player lunges 4 forward into sblock
                // and plays the punch cue, and SBLOCKON is consumed.
                if (!hold_done && controller_state[(int)control.rt] && player_state == action.hurt)
                    if (SBLOCKON)
                    {
                        if (facing_right)
                            m_dSpriteHorizSpeed += 4;
                        else
                            m_dSpriteHorizSpeed -= 4;

                        player_state = action.sblock;
                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].done = false;
                        if (shadowOn)
                            OldAnimation.ClearShadows();
                        punchCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        action_done = false;
                        Xreleased = false;
                        SBLOCKON = false;
                    }


                // Special input: the parser may raise FIRE_PROJ, SPECIAL2ON or SLIDEON, and the
                // state is set to stand first so a chosen special replaces whatever was playing.
                if (input_mode && player_state != action.hurt)//Checking if a special move can be performed
                {
                    if (touching_ground)
                    {
                        
                        // EASY_MODE 1 uses the one-step direction-plus-button checks instead of
                        // the timed sequence parser.
                        if (Game1.EASY_MODE == 1)
                            CheckSpecialEasy();
                        else
                            CheckSpecial();

                        SlowDown(Game1.FRICTION);
                        if(shadowOn)
                            OldAnimation.ClearShadows();
                        player_state = action.stand;
                        // Starts the throw only if a slot is free; the projectile itself leaves
                        // later, when sp1's animation reports done.
                        if (action_done && FIRE_PROJ && p_count < MAX_PROJECTILE_COUNT)
                        {
                            player_state = action.sp1;
                            animations[(int)player_state].Start_Animation();
                            animations[(int)player_state].done = false;
                            if (fInstance == null || fInstance.State == SoundState.Stopped)
                                fInstance = fire.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                            input_mode = false;
                            FIRE_PROJ = false;
                        }
                        else if (action_done && SPECIAL2ON)
                        {
                            // Dragon: an upward boost of 20 and a small forward push of 2.
                            m_dSpriteVertSpeed -= 20;
                            if (facing_right)
                                m_dSpriteHorizSpeed += 2;
                            else
                                m_dSpriteHorizSpeed -= 2;
                             
                            
                            player_state = action.sp2;
                            animations[(int)player_state].Start_Animation();
                            animations[(int)player_state].done = false;
                            jumpCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                            input_mode = false;
                            SPECIAL2ON = false;
                        }
                        else if (action_done && SLIDEON)
                        {
                            // Slide: a forward burst of 30 along the ground, reusing the sp2
                            // animation.
                            int speed = 30;
                            if (facing_right)
                                m_dSpriteHorizSpeed += speed;
                            else
                                m_dSpriteHorizSpeed -= speed;
                            
                            player_state = action.sp2;
                            animations[(int)player_state].Start_Animation();
                            animations[(int)player_state].done = false;
                            jumpCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                            input_mode = false;
                            SLIDEON = false;
                        }
                    }
                }
                else if (hold_done && action_done) //Checking if normal move or combo can be performed
                {
                 
                    // Button priority is A, B, X, then Y: only the first button that is both
                    // pressed and latched starts an attack on this step, and each adds
                    // POWERUP_RATE while power is below MAX_POWER.
                    if (controller_state[(int)control.a] && Areleased)
                    {
                        Game1.slashSFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        if (power < MAX_POWER)
                            power += POWERUP_RATE;
                        player_state = action.kick;
                        if (shadowOn)
                            OldAnimation.ClearShadows();
                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].done = false;
                        kickCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        action_done = false;
                        Areleased = false;
                    }
                    else if (controller_state[(int)control.b] && Breleased)
                    {
                        Game1.slashSFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        if (power < MAX_POWER)
                            power += POWERUP_RATE;
                        player_state = action.skick;
                        if (shadowOn)
                            OldAnimation.ClearShadows();
                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].done = false;
                        kickCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        action_done = false;
                        Breleased = false;
                    }
                    else if (controller_state[(int)control.x] && Xreleased)
                    {
                        Game1.slashSFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        if (power < MAX_POWER)
                            power += POWERUP_RATE;
                        // X chains into the combo animation while comboTimer runs after at least
                        // one counted hit; combo_pos advances without restarting that animation.
                        // Otherwise it is a fresh punch.
                        if (!comboTimer.TimerDone() && combo_counter > 0)
                        {
                            player_state = action.combo;
                            animations[(int)action.combo].combo_pos++;
                        }
                        else
                        { 
                            player_state = action.punch;    
                            animations[(int)player_state].Start_Animation();
                        } 
                        if (shadowOn)
                            OldAnimation.ClearShadows();
                        animations[(int)player_state].done = false;
                        punchCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        action_done = false;
                        Xreleased = false;
                    }
                    else if (controller_state[(int)control.y] && Yreleased)
                    {
                        Game1.slashSFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        if (power < MAX_POWER)
                            power += POWERUP_RATE;
                        player_state = action.spunch;   
                        if (shadowOn)
                            OldAnimation.ClearShadows();
                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].done = false;
                        punchCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        action_done = false;
                        Yreleased = false;
                    }

                    // Runs only when no attack was started on this step, since starting one clears
                    // action_done.
                    if (action_done)
                    {
                        // Projectile release when sp1 finishes: the first dead slot fires from the
                        // sprite rectangle in the facing direction, provided it lies inside the
                        // usable pool.
                        if(animations[(int)action.sp1].done)
                        {

                            if (p_count < MAX_PROJECTILE_COUNT)
                            {
                    
                                // FindIndex returns -1 when every slot is live, which the range
                                // check below skips.
                                pro_index = bullets.FindIndex(ProjectileState);
                                if (pro_index >= 0 && pro_index < MAX_PROJECTILE_COUNT)
                                {
                                    // A super request spends 250 power and sets Game1.SuperON;
                                    // without enough power the projectile still fires with supered
                                    // passed along.
                                    if (supered)
                                    {
                                        if (power >= 250)
                                        {
                                            power -= 250;
                                            PlaySound(ref Game1.superCue, "super", ref Game1.SBank);
                                            Game1.SuperON = true;
                                        }
                                    }
                          

                                    // A powered shot with rt needs at least twice slot 0's
                                    // p_energy_consumption, flies at twice its MaxSpeed and costs
                                    // three times the consumption, so a consumption of 20 needs 40
                                    // power and charges 60.
                                    if (controller_state[(int)control.rt])//PowerFire
                                    {
                                        if (power >= bullets[0].p_energy_consumption * 2)
                                        {  
                                            bullets[pro_index].Fire(new Rectangle((int)spriteX, (int)spriteY, (int)scaleX, (int)scaleY), (bullets[0].MaxSpeed * 2), facing_right, true, supered);
                                            power -= bullets[0].p_energy_consumption * 3;
                                        }
                                        else
                                            bullets[pro_index].Fire(new Rectangle((int)spriteX, (int)spriteY, (int)scaleX, (int)scaleY), bullets[0].GetMaxSpeed(), facing_right, false, supered);

                                    }
                                    else
                                        bullets[pro_index].Fire(new Rectangle((int)spriteX, (int)spriteY, (int)scaleX, (int)scaleY), bullets[0].GetMaxSpeed(), facing_right, false, supered);
                        
                            
                                    FIRE_PROJ = false;
                                }
                     
                            }
                            // Cleared whether or not a slot was free, so one finished sp1 releases
                            // at most one projectile.
                            animations[(int)action.sp1].done = false;
                        }


                        // After sp2 finishes, slot 0's consumption is charged if affordable, and
                        // done is cleared so the charge happens once.
                        if (animations[(int)action.sp2].done)
                        {
                            if (power >= bullets[0].GetConsumption())
                            {
                                power -= bullets[0].GetConsumption();
                            }
                            animations[(int)action.sp2].done = false;
                        }


                        // Rush: with rt held, at least R_DRAIN power and the left stick off
                        // centre, MaxSpeed becomes speed × elapsed / 0.8 instead of / 1.5; speed
                        // 1.0 on a 16 ms step gives 20 instead of 10, and a shadow trail is drawn.
                        if (controller_state[(int)control.rt] && power >= R_DRAIN && x_left != 0)
                        {                        
                            PlaySound(ref Game1.airSoundCue, "rush", ref Game1.SBank, true);
                            MaxSpeed = (int)(player_stats[0] * gt.ElapsedGameTime.Milliseconds/  0.8);
                            power -= R_DRAIN;
                            shadowOn = true;
                        }
                        else
                        {
                            MaxSpeed = (int)(player_stats[0] * gt.ElapsedGameTime.Milliseconds / 1.5);
                            OldAnimation.ClearShadows();
                            shadowOn = false;
                        }

                        if(controller_state[(int)control.r])
                        {
                            // On the water stage, walking starts the shared bubbles sound unless
                            // it is already playing.
                            if (((bg)Game1.current_bg).ToString() == "water")
                            {
                                if (Game1.myLevelSoundFX == null)
                                    Game1.myLevelSoundFX = Game1.bubblesSoundFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                                else
                                    if (Game1.myLevelSoundFX.State == SoundState.Stopped)
                                        Game1.myLevelSoundFX.Play();
                            }
                            // Facing follows the pressed direction, and the sign of scaleX is
                            // flipped to match so the draw code mirrors the sprite.
                            facing_right = true;
                            facing_left = false;
                            
                            if (touching_ground)
                                player_state = action.run; 
                            if(OldAnimation != animations[(int)player_state] && shadowOn)
                                OldAnimation.ClearShadows();

                            // Acceleration is added after the ground friction applied earlier in
                            // the step and is then clamped to MaxSpeed.
                            m_dSpriteHorizSpeed += ACCEL;
                            if (m_dSpriteHorizSpeed > MaxSpeed)
                                m_dSpriteHorizSpeed = MaxSpeed;
                            if (scaleX < 0)
                            { 
                                scaleX *= -1;
                            }
                       }// End of if(controller_state[(int)control.r])
                        else if (controller_state[(int)control.l])
                        {
                            if (((bg)Game1.current_bg).ToString() == "water")
                            {
                                if (Game1.myLevelSoundFX == null)
                                    Game1.myLevelSoundFX = Game1.bubblesSoundFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                                else
                                    if (Game1.myLevelSoundFX.State == SoundState.Stopped)
                                        Game1.myLevelSoundFX.Play();
                            }
                            facing_right = false;
                            facing_left = true;
                            if (touching_ground)
                                player_state = action.run;
                            if (OldAnimation != animations[(int)player_state] && shadowOn)
                                OldAnimation.ClearShadows();

                            m_dSpriteHorizSpeed -= ACCEL;
                            if (m_dSpriteHorizSpeed < -MaxSpeed)
                                m_dSpriteHorizSpeed = -MaxSpeed;
                            if (scaleX > 0)
                            {
                                scaleX *= -1;
                            }
                        }// End of if(controller_state[(int)control.l])
                        else if (x_left == 0 && touching_ground)
                        {
                            SlowDown(Game1.FRICTION);

       
                            if (shadowOn)
                                OldAnimation.ClearShadows();
                            if(player_state != action.sblock)
                                player_state = action.stand;
                        }

                        // Jump strength is 17 × player_stats[3], or 23 × with rt and 70 power;
                        // stickman's 1.1 gives 18.7 or 25.3.
                        if (controller_state[(int)control.up] && touching_ground)
                        {
                            if ( touching_ground && player_state != action.block && !input_mode)
                            {
                                //Jumping
                                jumpCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                                //Jumps higher when is powered up, else normal jump
                                if (controller_state[(int)control.rt] && power >= P_JUMP_DRAIN)
                                {
                                    JumpStrength = 23 * player_stats[3];
                                    power -= P_JUMP_DRAIN;
                                }
                                else
                                {
                                    JumpStrength = 17 * player_stats[3];
                                }

                                // Both branches lift by the same strength; only the animation
                                // differs, jump when moving sideways and stilljump when not.
                                if (m_dSpriteHorizSpeed != 0)
                                {
                                    m_dSpriteVertSpeed -= JumpStrength;
                                    player_state = action.jump;
                                    if (shadowOn)
                                        OldAnimation.ClearShadows();
                                    animations[(int)player_state].Start_Animation();

                                    jumped = true;
                                }
                                else
                                {
                                    m_dSpriteVertSpeed -= JumpStrength;
                                    player_state = action.stillj;
                                    if (shadowOn)
                                        OldAnimation.ClearShadows();
                                    animations[(int)player_state].Start_Animation();

                                    jumped = true;
                                }
                            }
                        }
                        

                    }

                    //Block state
                    if (controller_state[(int)control.lt] && hold_done)
                    {
                        animations[(int)action.block].Start_Animation();
                        animations[(int)action.airb].Start_Animation();
                        hold_done = false;
                        action_done = false;
                    }
                }
                else if (!hold_done)
                {
                    // Holds the block pose on each step, braking on the ground and using the air
                    // block while airborne.
                    if (touching_ground)
                    {
                        player_state = action.block;
                        SlowDown(Game1.FRICTION);
                    }
                    else
                        player_state = action.airb;
                }
            }// KO not true

            GamePad.SetVibration(player_num, 0.0f, 0.0f);


            // The right stick's Y moves the shared quadEffect view by 0.1 along z per step, in the
            // stick's direction.
            if (y_right > 0)
            {
                Game1.quadEffect.View *= Matrix.CreateTranslation(0, 0, 0.1f);
            }
            else if (y_right < 0)
            {
                Game1.quadEffect.View *= Matrix.CreateTranslation(0, 0, -0.1f);
            }


            // Any vertical motion counts as airborne; the floor clamp below grounds the player
            // again.
            if (m_dSpriteVertSpeed != 0)
            {
                touching_ground = false;
            }

            // The fall state is used only while descending with no block or action in progress;
            // reset_jump_fall restarts its animation once per airborne period.
            if (m_dSpriteVertSpeed > 0 && !touching_ground && hold_done && action_done)
            {
                player_state = action.fall;
                if(reset_jump_fall)
                {
                
                    if (shadowOn)
                        OldAnimation.ClearShadows();
                    animations[(int)player_state].Start_Animation();
                    reset_jump_fall = false;
                }
            }
            // Gravity comes in fixed ticks: v_Speed sums milliseconds and each 32.67 ms adds
            // GRAVITY once, about 30 times a second, whatever the step rate.
            v_Speed += gt.ElapsedGameTime.Milliseconds;
            if (v_Speed >= 32.6666667f)
            {
                m_dSpriteVertSpeed += Game1.GRAVITY;
                v_Speed = 0;
            }


            // Velocities are added once per sprite step without time scaling, so they are in
            // pixels per step.
            spriteX += m_dSpriteHorizSpeed;

            spriteY += m_dSpriteVertSpeed;

            // Play-area limits for spriteX and spriteY: with a 300-pixel sprite, spriteX stays
            // between left_xbound - 150 and Game1.xbound - 450, and spriteY may not pass
            // level_floor - scaleY / 2.
            int xbound = (int)(Game1.xbound - (int)Math.Abs(1.5f * scaleX));
            int left_xbound = (int)Game1.left_xbound - (int)Math.Abs(scaleX / 2);
            int ground = (int)(Game1.level_floor - scaleY / 2);
            int top = (int)Game1.top_ybound;

            if (spriteX > xbound)
                spriteX = xbound;
            else if (spriteX < left_xbound)
                    spriteX = left_xbound;

            // Landing: clamped to the floor, grounded, vertical speed zeroed and the fall
            // animation allowed to restart next time.
            if (spriteY > ground)
            {
                spriteY = ground;
                touching_ground = true;
                reset_jump_fall = true;
                m_dSpriteVertSpeed = 0;
            }
            else if (spriteY < top)
                spriteY = top;


            // moving feeds OnCollision3's push rules.
            moving = false;
            if (m_dSpriteHorizSpeed != 0)
                moving = true;

            // The boxes use |scaleX|, so a mirrored sprite with negative scaleX still has a
            // positive width. bb2, with the smaller insets, is the hit area for OnCollision2 and
            // the AI; bb, with the larger insets, is the body for OnCollision3.
            bb2.Min = new Vector3(spriteX + scalingXfactor2, spriteY + scalingYfactor2, 0);
            bb2.Max = new Vector3(spriteX + Math.Abs(scaleX) - scalingXfactor2, spriteY + scaleY - scalingYfactor2, 0);

            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0);
            bb.Max = new Vector3(spriteX + Math.Abs(scaleX) - scalingXfactor, spriteY + scaleY - scalingYfactor, 0);

            // Draw rectangle and flip effect for DrawFrame, again with a positive width.
            playerinfo.X = (int)spriteX;
            playerinfo.Y = (int)spriteY;
            if (scaleX < 0)
                facing = SpriteEffects.FlipHorizontally;
            else
                facing = SpriteEffects.None;
            playerinfo.Width = Math.Abs((int)scaleX);
            playerinfo.Height = (int)scaleY;
        }

        /// <summary>
        /// Forces an action from outside input handling: sets player_state and its sound or KO
        /// flag, restarts the animation and runs one animation update so action_done is current. An
        /// action without a case keeps the current state, whose animation is restarted anyway.
        /// </summary>
        public void SetState(action pstate, ref GameTime gt)
        {
            switch (pstate)
            {
                case action.punch:
                    player_state = action.punch;
                    punched = true;
                    break;

                case action.kick:
                    player_state = action.kick;
                    kicked = true;
                    break;

                case action.block:
                    player_state = action.block;

                    break;

                case action.jump:
                    player_state = action.jump;
                    jumped = true;
                    break;

                case action.run:
                    player_state = action.run;
                    break;

                case action.stand:
                    player_state = action.stand;
                    break;

                case action.super:
                    player_state = action.super;
                    break;

                case action.death:
                    player_state = action.death;
                    KO = true;
                    break;

                case action.spunch:
                    player_state = action.spunch;
                    break;

                case action.skick:
                    player_state = action.skick;
                    break;

                case action.hurt:
                    player_state = action.hurt;
                    break;
            }
            animations[(int)player_state].Start_Animation();
            animations[(int)player_state].done = false;
            animations[(int)player_state].Update(ref hit, ref gt);

            action_done = animations[(int)player_state].done;
        }

        //UPDATE INPUT
        private void UpdateInput()
        {

            // Reads this player's gamepad into controller_state. While the pad is disconnected
            // nothing is changed, so the previous flags stay in effect.
            currentState = GamePad.GetState(player_num);
            if (currentState.IsConnected)
            {
                // Cleared on each connected read so released buttons drop out; the press latches
                // carry what has to persist.
                for (int i = 0; i < controller_state.Length; i++)
                    controller_state[i] = false;

                x_left = currentState.ThumbSticks.Left.X;
                y_left = currentState.ThumbSticks.Left.Y;
                x_right = currentState.ThumbSticks.Right.X;
                y_right = currentState.ThumbSticks.Right.Y;

                //DPad
                if (currentState.DPad.Up == ButtonState.Pressed)//up
                    controller_state[(int)control.dup] = true;
                if (currentState.DPad.Down == ButtonState.Pressed)//down
                    controller_state[(int)control.ddown] = true;
                // The D-pad overrides the left stick's X, so it feeds the same right and left
                // tests and the rush check in UpdateSprite.
                if (currentState.DPad.Left == ButtonState.Pressed)//left
                {
                    controller_state[(int)control.dleft] = true;
                    x_left = -1;
                }
                if (currentState.DPad.Right == ButtonState.Pressed)//right
                {
                    controller_state[(int)control.dright] = true;
                    x_left = 1;
                }
                

                // Right wins over left and up over down; the diagonals below are built from these
                // flags and the D-pad and feed the special sequences.
                if (x_left > 0 || controller_state[(int)control.dright])//right
                    controller_state[(int)control.r] = true;
                else if (x_left < 0 || controller_state[(int)control.dleft])//left
                    controller_state[(int)control.l] = true;

                if (y_left > 0 || controller_state[(int)control.dup])//up
                    controller_state[(int)control.up] = true;
                else if (y_left < 0 || controller_state[(int)control.ddown])//down
                    controller_state[(int)control.down] = true;

                // For example, stick up with D-pad right sets up and r, which also sets upright.
                controller_state[(int)control.upright] = (controller_state[(int)control.up] && controller_state[(int)control.r]) ||
                    (controller_state[(int)control.dup] && controller_state[(int)control.dright]);
                controller_state[(int)control.downright] = (controller_state[(int)control.down] && controller_state[(int)control.r]) ||
                    (controller_state[(int)control.ddown] && controller_state[(int)control.dright]);
                controller_state[(int)control.upleft] = (controller_state[(int)control.up] && controller_state[(int)control.l]) ||
                    (controller_state[(int)control.dup] && controller_state[(int)control.dleft]);
                controller_state[(int)control.downleft] = (controller_state[(int)control.down] && controller_state[(int)control.l]) ||
                    (controller_state[(int)control.ddown] && controller_state[(int)control.dleft]);

                if (currentState.Buttons.Start == ButtonState.Pressed)//Pause
                    controller_state[(int)control.start] = true;
                else if (currentState.Buttons.Start == ButtonState.Released)//Pause
                    StartReleased = true;

                // Back only registers on the press edge, so holding it gives one entry.
                if (currentState.Buttons.Back == ButtonState.Pressed && m_PreviousGamePadState.Buttons.Back == ButtonState.Released)//Exit
                    controller_state[(int)control.back] = true;
                
                
                //Kick Punch buttons
                if (currentState.Buttons.A == ButtonState.Pressed)//Kick
                    controller_state[(int)control.a] = true;
                else if (m_PreviousGamePadState.Buttons.A == ButtonState.Released)
                    Areleased = true;
 


                if (currentState.Buttons.X == ButtonState.Pressed)//Punch
                    controller_state[(int)control.x] = true;
                else if (currentState.Buttons.X == ButtonState.Released)
                    Xreleased = true;
                 
                 if (currentState.Buttons.Y == ButtonState.Pressed)//SPunch button
                     controller_state[(int)control.y] = true;
                 else if (currentState.Buttons.Y == ButtonState.Released)
                    Yreleased = true;

                 if (currentState.Buttons.B == ButtonState.Pressed)//SKick button
                     controller_state[(int)control.b] = true;
                 else if (currentState.Buttons.B == ButtonState.Released)
                     Breleased = true;


                 // Releasing the right shoulder ends any block hold.
                 if (currentState.Buttons.RightShoulder == ButtonState.Pressed)//Interrupt button
                    controller_state[(int)control.rb] = true;
                else if (currentState.Buttons.RightShoulder == ButtonState.Released)
                    hold_done = true;

                 if (currentState.Buttons.LeftShoulder == ButtonState.Pressed)//Interrupt button
                 {
                     controller_state[(int)control.lb] = true;
                 }

                // A right-trigger press from rest enters special input; releasing it clears input
                // mode, every move's progress and the input timer.
                if (currentState.Triggers.Right > 0 && m_PreviousGamePadState.Triggers.Right == 0)//Special move input
                {
                    input_mode = true;
                }
                
                else if (currentState.Triggers.Right == 0 && m_PreviousGamePadState.Triggers.Right != 0)
                {
                    input_mode = false;
                    move_pos = 0;
                    for (int i = 0; i < move_list.Count; i++)
                        move_list[i].move_pos = 0;
                    input_timer.StopTimer();
                }

                // A left-trigger press lowers the player only outside hurt and with no action in
                // progress.
                if (currentState.Triggers.Left > 0 && m_PreviousGamePadState.Triggers.Left == 0)
                {
                    if(player_state != action.hurt && action_done)
                        drop = true;//Lowers itself
                }
                else if (currentState.Triggers.Left == 0 && m_PreviousGamePadState.Triggers.Left != 0)
                {
                    drop = false;//Removes lowering
                }
                m_PreviousGamePadState = currentState;

                controller_state.CopyTo(prev_controller_state, 0);
            }
        }

        public void CheckSpecial99()
        {
        }

        /// <summary>
        /// Simplified special checks: for each move in move_list, one direction plus a button on
        /// the same step is enough, such as forward with X for fireball, up with X for dragon and
        /// down-forward with A for slide, while flower lifts by 20 whenever up is held. Y with 250
        /// power marks the next special as a super, and that check repeats once per move.
        /// </summary>
        public void CheckSpecialEasy()
        {
            for (int i = 0; i < move_list.Count; i++)
            {
                if (controller_state[(int)control.y] && power >= 250)
                {
                    supered = true;
                    Areleased = false;
                }
                switch (move_list[i].name)
                {
                    case "fireball":
                        if ((facing_right && controller_state[(int)control.r] && controller_state[(int)control.x]) ||
                             (facing_left && controller_state[(int)control.l] && controller_state[(int)control.x]))
                            FIRE_PROJ = true;

                        break;
                    case "flower":

                        if (controller_state[(int)control.up])
                            m_dSpriteVertSpeed -= 20;
                        break;
                    case "dragon":
                        if (controller_state[(int)control.up] && controller_state[(int)control.x])
                            SPECIAL2ON = true;

                        break;
                    case "slide":

                        if ((facing_right && controller_state[(int)control.downright] && controller_state[(int)control.a]) ||
                             (facing_left && controller_state[(int)control.downleft] && controller_state[(int)control.a]))
                            SLIDEON = true;
                        break;
                }

            }
        } 
        /// <summary>
        /// Timed sequence parser: compares held controls with each move's row for the current
        /// facing, advances move_pos one step per update while input_timer runs, and raises the
        /// special's flag when the final step (move_pos == max - 1) is held in time. A step whose
        /// input is not held resets that move to 0.
        /// </summary>
        public void CheckSpecial()
        {
 
            int face;
            // Row index into the sequence arrays: 0 when facing right, 1 when facing left.
            if (facing_right == true)
                face = 0;
            else
                face = 1;
            // An expired window abandons every partial sequence.
            if (input_timer.TimerDone())
            {
                activeMove = -1;
                for (int i = 0; i < move_list.Count; i++)
                    move_list[i].move_pos = 0;
            }
            // Starting a sequence: each move whose first input is held goes to 1 and restarts the
            // timer; with several matches, activeMove ends on the last one.
            if (activeMove < 0)
            {
                for (int i = 0; i < move_list.Count; i++)
                {
                     if(controller_state[(int)move_list[i].sequence[face,0]])
                    {
                        activeMove = i;
                        move_list[i].move_pos++;
                        input_timer.StartTimer();
                    }
                }
            }
            else
            {
                // Trace for the fireball facing right with a max of 4: down has set move_pos 1,
                // down-right held in time makes it 2, right makes it 3, and the p entry at 3 = max
                // - 1 raises FIRE_PROJ.
                for (int i = 0; i < move_list.Count; i++)
                {
                        if (input_timer.TimerDone() && move_list[i].move_pos != 0)
                        {
                            move_list[i].move_pos = 0;
                        }
                        else if (controller_state[(int)move_list[i].sequence[face, move_list[i].move_pos]])
                        {
                             if (input_timer.TimerDone() && move_list[i].move_pos != 0)
                             {
                                 move_list[i].move_pos = 0;
                             }
                             else if (move_list[i].move_pos < move_list[i].max - 1)
                             {
                                 if (move_list[i].move_pos == 0)
                                     move_list[i].move_pos = 1;
                                 if (!input_timer.TimerDone())
                                 {
                                     move_list[i].move_pos++;
                                 }
                                 if (move_list[i].move_pos == 1)
                                     input_timer.StartTimer();
                             }
                             else if (move_list[i].move_pos == move_list[i].max - 1 && !input_timer.TimerDone())
                             {
                                 if (input_timer.TimerDone())
                                     move_list[i].move_pos = 0;
                                 else
                                 {
                                     // Y held with 250 power upgrades this completion to a super.
                                     if (controller_state[(int)control.y] && power >= 250)
                                     {
                                         supered = true;
                                         Areleased = false;
                                     }
                                     switch (move_list[i].name)
                                     {
                                         case "fireball":
                                             FIRE_PROJ = true;
                                             break;
                                         case "flower":
                                             m_dSpriteVertSpeed -= 10;
                                             break;
                                         case "dragon":

                                             SPECIAL2ON = true;

                                             break;
                                         case "slide":
                                             SLIDEON = true;
                                             break;
                                     }
                                     // After a completion the move, the tracked index and the
                                     // timer are all reset, so the next sequence starts from
                                     // scratch.
                                     move_list[i].move_pos = 0;
                                     activeMove = -1;
                                     input_timer.StopTimer();
                                 }
                             }
                         }
                        else
                            move_list[i].move_pos = 0;
                }
            }
            
        }

        /// <summary>
        /// Single-step sequence check for move i on the given row (0 facing right, 1 facing left).
        /// A held step advances move_pos and restarts input_timer, the final step within the window
        /// raises the special's flag, and a missed step resets the move and activeMove; here the
        /// flower lift is 30.
        /// </summary>
        public void ParseSpecial(int left_or_right, int i)
        {
            if (move_list[i].move_pos < move_list[i].max)
                if (controller_state[(int)move_list[i].sequence[left_or_right, move_list[i].move_pos]])
                {
                    if (move_list[i].move_pos < move_list[i].max - 1)
                    {
                        move_list[i].move_pos++;
                        input_timer.StartTimer();
                    }
                    else if (move_list[i].move_pos == move_list[i].max - 1 && !input_timer.TimerDone())
                    {
                        switch (move_list[i].name)
                        {
                            case "fireball":
                              
                                    FIRE_PROJ = true;
                                break;
                            case "flower":
                                m_dSpriteVertSpeed -= 30;
                                break;
                            case "dragon":
                               
                                    SPECIAL2ON = true;
                                break;
                            case "slide":
                                SLIDEON = true;
                                break;
                        }
                        move_list[i].move_pos = 0;
                        activeMove = -1;
                        input_timer.StopTimer();

                    }
                }
                else
                {
                    move_list[i].move_pos = 0;
                    activeMove = -1;
                }
        }


        /******************DRAW METHODS******************************/
        //Draws the sprite using the spriteBatch designated by the game class.
        public void Draw(SpriteBatch drawBatch)
        {
            // Draws the current animation frame, with a shadow trail when shadowOn is set, a
            // half-transparent hit-effect quad while hurt, and the combo text; the frame draw
            // holds a lock on the animation object.
            try
            {
                lock ((animations[(int)player_state]))
                    animations[(int)player_state].DrawFrame(drawBatch, playerinfo, facing, tint, shadowOn);

                if (player_state == action.hurt)
                {
                    Rectangle pos = new Rectangle(0, 0, 100, 100);
                    SpriteEffects face = SpriteEffects.None;
                    // The hit effect's rotation is v_Speed, the gravity accumulator in
                    // milliseconds, taken as radians, so its angle changes from step to step.
                    DrawQuad(ref Game1.hitFXTexture, ref playerinfo, ref pos, ref face, 0.5f, (float)v_Speed);
                }

                DrawComboString(ref drawBatch);
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        public void DrawProjectiles(SpriteBatch drawBatch)
        {
            foreach (projectile proj in bullets)
                proj.Draw(drawBatch);
        }

        /// <summary>
        /// Combo text: its scale decays from 2.5 by 0.1 per draw toward combo_string_sizeMAX, and
        /// the label is placed by projecting a point beside the sprite, with Y negated, into screen
        /// space.
        /// </summary>
        private void DrawComboString(ref SpriteBatch batch)
        {

            if (comboOn)
            {
                if (combo_string_size > combo_string_sizeMAX)
                    combo_string_size -= 0.1f;

                Vector3 pp = Game1.mainViewport.Project(new Vector3(spriteX + Game1.gamefont.MeasureString("Combo XX").X / 2, -spriteY + scaleY / 2, 0), Game1.projectionMatrix, Game1.viewMatrix, Matrix.Identity);
                batch.DrawString(Game1.gamefont, combo_counter.ToString() + "-hit COMBO!", new Vector2(pp.X, pp.Y), Color.White, 0, new Vector2(0, 0), combo_string_size, SpriteEffects.None, 0.5f);
            }
        }

        /// <summary>
        /// Draws a textured quad with Game1.sFX. The world matrix rotates about Z, then centres the
        /// quad horizontally on the rectangle and negates Y to turn screen-down into world-up;
        /// alpha is reset to 1 afterwards so later users of the shared effect are not faded.
        /// </summary>
        public void DrawQuad(ref Texture2D myTex, ref Rectangle screenpos, ref Rectangle source, ref SpriteEffects face, float alpha, float rotation)
        {

            try
            {
                Game1.quad.SetSize(screenpos.Width, screenpos.Height, face);

                Game1.sFX.Texture = myTex;
                Game1.sFX.World = Matrix.CreateRotationZ(rotation) * Matrix.CreateTranslation(screenpos.X + Math.Abs(screenpos.Width / 2), -screenpos.Y, 0);
                Game1.sFX.View = Game1.viewMatrix;

                Game1.sFX.Alpha = alpha;


                foreach (EffectPass pass in Game1.sFX.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    // Four vertices and two triangles, one quad.
                    Game1.graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList, Game1.quad.Vertices, 0, 4, Game1.quad.Indexes, 0, 2);
                }
                Game1.sFX.Alpha = 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /*************END OF DRAW METHODS***********************************/

        /*************MISCELLANEOUS METHODS**************************************/


        private bool Collision(ref BoundingBox bb, ref BoundingBox bb2)
        {
          
            return bb2.Intersects(bb);
        }

        /// <summary>
        /// Returns the larger value; on a tie b is returned.
        /// </summary>
        public int MaxV(ref int a, ref int b)
        {
            if (a > b)
                return a;
            else
                return b;
        }

        //Changes the color of the sprite when powered up.
        public void SetTint(Color newcolor)
        {
            tint = newcolor;

        }

        private void UpdateDamage(action doing)
        {
        }

        public void DoDamage()
        {
        }

        /// <summary>
        /// Fixed-damage hit: the player is pushed by rebound, and unless blocking goes to hurt and
        /// loses 5, 10, 15, 20 or 30 health for punch, kick, spunch, skick or super.
        /// </summary>
        public void TakeDamage(action attack, int rebound)
        {
            if (!KO)
            {
                // The rebound applies even while blocking.
                spriteX += rebound;
                if (player_state != action.block)
                {
                    player_state = action.hurt;
                    animations[(int)player_state].Start_Animation();
                    switch (attack)
                    {
                        case action.punch:
                            health -= 5;
                            break;
                        case action.kick:
                            health -= 10;
                            break;
                        case action.spunch:
                            health -= 15;
                            break;
                        case action.skick:
                            health -= 20;
                            break;
                        case action.super:
                            health -= 30;
                            break;
                    }
                }
                CheckHealth();
            }
        }

        /// <summary>
        /// Melee damage, called by the attacker's OnCollision2. A hit lands unless the player is in
        /// block or airb while facing the attacker; facing the same way as the attacker means being
        /// hit from behind, where the block does not count. Damage is a base per action times the
        /// attacker's attack stat, truncated; pctg, the combo factor from CalculateCombo, scales
        /// how long hurt lasts, and points go to the attacker through score.
        /// </summary>
        public void TakeDamage2(action attack, bool face_right, float atk, float pctg, ref int score)
        {
            if (!KO)
            {
                // Sign of the knockback: +1 when the attacker faces right, -1 otherwise.
                int face = 1;
                float rumblePower = 0.5f;
                if ((player_state != action.block && player_state != action.airb) ||
                    ((facing_right == face_right) && (player_state == action.block || player_state == action.airb)))
                {
                    Game1.hitCharSFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                    hurtCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);

                    if (!face_right)
                        face *= -1;
                    // Counter: holding both shoulder entries with 100 power turns the hit into an
                    // sblock, costs S_PWR_ATTK_DRAIN and adds 1000 to this player's own score; the
                    // damage below still applies.
                    if (controller_state[(int)control.rb] && controller_state[(int)control.lb] && power >= S_PWR_ATTK_DRAIN)
                    {
                        player_state = action.sblock;
                        SBLOCKON = true;
                        power -= S_PWR_ATTK_DRAIN;
                        score_now += 1000;
                    }
                    else
                    {
                        player_state = action.hurt;
                        // A landed hit ends any block hold.
                        hold_done = true;
                    }

                    animations[(int)player_state].Start_Animation();
                    animations[(int)player_state].done = false;
                    float anim_t = 0;
                    switch (attack)
                    {
                        case action.punch:
                            // A punch from lily (attack 0.7) removes (int)4.9 = 4 health and holds
                            // hurt for 200 × pctg: 200 on a first hit, 140 on a second.
                            health -= (int)(7 * atk);
                            anim_t = (200 * pctg);
                            score = score + 100;
                            break;
                        case action.kick:
                            health -= (int)(9 * atk);
                            anim_t = (300 * pctg);
                            score = score + 150;
                            break;
                        case action.spunch:
                            health -= (int)(13 * atk);
                            anim_t = (500 * pctg);
                            score = score + 200;
                            break;
                        case action.skick:
                            health -= (int)(16 * atk);
                            anim_t = (800 * pctg);
                            score = score + 300;
                            break;
                        case action.combo:
                            health -= (int)(7 * atk);
                            anim_t = (100 * pctg);
                            score = score + 50;
                            break;
                        // super also knocks the player back by (int)(8 × atk) in the attacker's
                        // direction and uses full rumble strength.
                        case action.super:
                            {
                                rumblePower = 1;
                                health -= (int)(30 * atk);
                                m_dSpriteHorizSpeed += (int)(8 * atk) * face;
                                anim_t = (1000 * pctg);
                                score = score + 1000;
                                break; 
                            }
                        // sp2 launches the player up by 25 and sideways by 10.
                        case action.sp2:
                            {
                                health -= (int)(20 * atk);
                                m_dSpriteVertSpeed -= 25;
                                m_dSpriteHorizSpeed += 10 * face;
                                 anim_t = (10 * pctg);
                                 score = score + 450;
                                break;
                            }
                        // sblock deals no health damage but knocks the player up and back by 15
                        // each and plays the counter cue.
                        case action.sblock:
                            {
                                m_dSpriteVertSpeed -= 15;
                                m_dSpriteHorizSpeed += 15 * face;
                                anim_t = (300 * pctg);
                                PlaySound(ref Game1.ready, "counter", ref Game1.SBank);
                                score = score + 500;
                                break;
                            }
                        case action.block:
                            break;
                        case action.death:
                            break;
                        case action.hurt:
                            break;
                        case action.win:
                            break;
                    }
                    // The hurt animation holds for anim_t; an AI victim sets aiHit for its next
                    // decision instead of rumbling.
                    animations[(int)player_state].anim_timer.SetTimer(anim_t);
                    if (!AI)
                        GamePad.SetVibration(player_num, rumblePower, rumblePower);
                    else
                        aiHit = true;
                }
                else
                {
                    // Blocked: only the throttled block sound and, for humans, a weaker rumble.
                    if (CanPlayBlockFX)
                    {
                        blockingCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        CanPlayBlockFX = false;
                    }
                    if (!AI)
                        GamePad.SetVibration(player_num, rumblePower * 0.3f, rumblePower * 0.3f);
                }

                GamePad.SetVibration(player_num, 0f, 0f);
                CheckHealth();
            }
        }

        /// <summary>
        /// Projectile damage. A landed hit credits Game1.gamers[playerNumber] with pts and a combo
        /// step, puts the player in hurt, removes damage and pushes by push in the projectile's
        /// direction. A blocked hit costs 20% of damage, or 5% with rt held and 50 power spent, and
        /// half the push: damage 15 costs (int)3.0 = 3, or (int)0.75 = 0 with rt.
        /// </summary>
        public void TakeProjectileDamage(int damage, bool face_right, int push, int playerNumber, int pts)
        {
           

            if (!KO)
            {
                int face = 1;
                
                if (!face_right)
                    face *= -1;

                if ((player_state != action.block && player_state != action.airb) ||
                    ((facing_right == face_right) && (player_state == action.block || player_state == action.airb)))
                {
                     Game1.gamers[playerNumber].score_now += pts;
                     Game1.gamers[playerNumber].combo_counter += 1;
                     if (Game1.gamers[playerNumber].combo_counter > Game1.gamers[playerNumber].max_combo)
                        Game1.gamers[playerNumber].max_combo = Game1.gamers[playerNumber].combo_counter;

                    hurtCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);

                    player_state = action.hurt;
                    animations[(int)player_state].Start_Animation();
                    animations[(int)player_state].done = false;
                    health -= damage;
                    m_dSpriteHorizSpeed += push * face;
                    if (!AI)
                        GamePad.SetVibration(player_num, 0.5f, 0.5f);

                }
                else
                {
                    if (CanPlayBlockFX)
                    {
                        blockingCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                        CanPlayBlockFX = false;
                    }
                    if (power >= 50 && controller_state[(int)control.rt])
                    {
                        health -= (int)(damage * 0.05);
                        power -= 50;
                    }
                    else
                        health -= (int)(damage * 0.2);
                    m_dSpriteHorizSpeed += push * face * 0.5f;
                }
                GamePad.SetVibration(player_num, 0f, 0f);
                CheckHealth();
            }
        }

        /// <summary>
        /// Counts a melee hit into this attacker's combo and returns the factor that shortens the
        /// victim's hurt time. A hit counts unless it is blocked from the front; a blocked defender
        /// facing the same way as the attacker was hit from behind, so that hit still counts. The
        /// factor by hit number is 1, 0.7, 0.5, 0.3, 0.2, then 0.1, and an uncounted hit returns 1.
        /// </summary>
        public float CalculateCombo(bool blocked,bool face_right)
        {
            float time_sum = 200f;
            float cmb_diff = 1f;

            if (!blocked || facing_right == face_right)
            {
                combo_counter += 1;

                if (combo_counter > max_combo)
                    max_combo = combo_counter;

                // Restarts the combo text at 2.5 for DrawComboString to shrink.
                combo_string_size = 2.5f;

                switch (combo_counter)
                {
                    // The first counted hit starts the combo window; comboOn, and with it the
                    // on-screen text, begins at the second.
                    case 1:
                        comboTimer.StartTimer();
                        cmb_diff = 1f;
                        break;
                    case 2:
                        cmb_diff = 0.7f;
                        comboOn = true;
                        break;
                    case 3:
                        cmb_diff = 0.5f;
                        break;
                    case 4:
                        cmb_diff = 0.3f;
                        break;
                    case 5:
                        cmb_diff = 0.2f;
                        break;
                    default:
                        cmb_diff = 0.1f;
                        break;
                }

                // determine time so enemy will be able to block it;
                time_sum = comboTimer.GetLimit() - comboTimer.GetTimeCount();
                // The next window is the time left in comboTimer plus a per-move base × factor ×
                // speed; a second hit by punch at speed 1.0 adds 700 × 0.7 = 490. Punches and
                // kicks also set the attacker's own animation timer.
                switch (player_state)
                {
                    case action.punch:
                        time_sum += 700 * cmb_diff * player_stats[(int)attributes.speed];
                        animations[(int)player_state].anim_timer.SetTimer(200);
                        break;

                    case action.spunch:

                        time_sum += 900 * cmb_diff * player_stats[(int)attributes.speed];
                        animations[(int)player_state].anim_timer.SetTimer(300);
                        break;

                    case action.kick:
                        time_sum += 800 * cmb_diff * player_stats[(int)attributes.speed];
                        animations[(int)player_state].anim_timer.SetTimer(200);
                        break;

                    case action.skick:
                        time_sum += 1000 * cmb_diff * player_stats[(int)attributes.speed];
                        animations[(int)player_state].anim_timer.SetTimer(300);
                        break;

                    case action.combo:
                        time_sum += 400 * cmb_diff * player_stats[(int)attributes.speed];
                        break;

                    case action.sp1:
                        time_sum += 500 * cmb_diff * player_stats[(int)attributes.speed];
                        break;

                    case action.sp2:
                        break;


                    case action.win:
                        break;

                }

                // While the window runs, the combo sound plays, rt held with 10 power stretches
                // the window 1.5 times, the result is capped and the timer restarted with it.
                if (!comboTimer.TimerDone())
                {
                    Game1.comboHitFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan, false);
                    if (controller_state[(int)control.rt])
                    {
                        if (power >= 10)
                        {
                            power -= 10;
                            time_sum *= 1.5f;
                        }
                    }
                    if (time_sum > 1500)
                        time_sum = 1500;//Cap the maxtime to be able to press the combo key.

                    comboTimer.SetTimer(time_sum);
                    comboTimer.StartTimer();
                }
                
                // Restarts on every counted hit, which delays this attacker's next melee damage
                // until it ends.
                attackWindow.StartTimer();
            }


            return cmb_diff;
        }



        /// <summary>
        /// Attacker-side check against ob2, skipped if ob2 is inactive or KO. When the outer boxes
        /// overlap and the animation has flagged hit, damage is applied only if this player faces
        /// ob2 and attackWindow is done, with ob2 blocking (hold_done false) passed as blocked.
        /// Body pushing then goes to OnCollision3, and each projectile checks ob2 whether or not
        /// the bodies touch.
        /// </summary>
        public void OnCollision2(ref player ob2)
        {

            if (ob2.active && !ob2.KO)
            {
                if (Collision(ref bb2, ref ob2.bb2))
                {
                    float dif;

                    if (hit)
                    {
                        // The attacker must face ob2: a right-facing attacker has to be left of
                        // it, a left-facing one right of it.
                        if (facing_right && spriteX < ob2.spriteX)
                        {

                            if (attackWindow.TimerDone())
                            {
                                dif = CalculateCombo(!ob2.hold_done, ob2.facing_right);
                                ob2.TakeDamage2(player_state, facing_right, player_stats[(int)attributes.attack], dif, ref score_now);
                            }


                        }
                        else if (facing_left && spriteX > ob2.spriteX)
                        {
                            if (attackWindow.TimerDone())
                            {
                                dif = CalculateCombo(!ob2.hold_done, ob2.facing_right);

                                ob2.TakeDamage2(player_state, facing_right, player_stats[(int)attributes.attack], dif, ref score_now);
                            }
                                
                        }
                    }

                    OnCollision3(ref ob2);
                }


                foreach (projectile proj in bullets)
                    proj.OnCollision(ref ob2);
            }
        }

        /// <summary>
        /// Separates bodies whose inner boxes (bb) overlap. Snapping to bb3.Min.X - scaleX +
        /// scalingXfactor puts this player's inner right edge on the other's inner left edge: with
        /// scaleX 300, inset 99 and the other box starting at 500, spriteX becomes 299 and this box
        /// spans 398 to 500. Snapping to bb3.Max.X - scalingXfactor puts this inner left edge on
        /// the other's right edge.
        /// </summary>
        public void OnCollision3(ref player game_object)
        {
      
            BoundingBox bb3 = game_object.bb;
            // Local copy of this player's inner box; inside this method it hides the bb2 field.
            BoundingBox bb2 = bb;
       
            if (Collision(ref bb3, ref bb2))
            {
                // Both moving: only the one advancing into the other is snapped back.
                if (moving && game_object.moving)
                {
                    if (facing_right && game_object.facing_left)
                    {
                        if (spriteX < game_object.spriteX)
                        {
                            spriteX = (int)bb3.Min.X - scaleX + scalingXfactor;

                        }
                    }
                    else if (game_object.facing_right && facing_left)
                    {
                        if (spriteX > game_object.spriteX)
                        {
                            spriteX = (int)bb3.Max.X -  scalingXfactor;
                        }
                    }
                    else if (facing_right && game_object.facing_right)
                    {
                        if (bb2.Min.X < bb3.Min.X)
                        {
                            spriteX = (int)bb3.Min.X - scaleX + scalingXfactor;
                        }
                    }
                    else
                    {
                        if (bb2.Max.X > bb3.Max.X)
                            spriteX = (int)bb3.Max.X - scalingXfactor;
                    }
                }
                else if (moving)
                {
                    // Only this player moving: it is stopped at the edge and its horizontal speed
                    // is added to the other, pushing it along.
                    if (facing_right)
                    {
                        if (bb2.Min.X < bb3.Min.X && game_object.facing_left)
                        {
                            spriteX = (int)bb3.Min.X - scaleX + scalingXfactor;
                            game_object.m_dSpriteHorizSpeed += m_dSpriteHorizSpeed;
                        }
                        else if (bb2.Min.X < bb3.Min.X)
                        {
                            spriteX = (int)bb3.Min.X - scaleX + scalingXfactor;
                            game_object.m_dSpriteHorizSpeed += m_dSpriteHorizSpeed;
                        }
                    }

                    else
                    {
                        if (game_object.facing_left)
                        {
                            if (bb2.Min.X > bb3.Min.X)
                            {
                                spriteX = (int)bb3.Max.X - scalingXfactor;
                                game_object.m_dSpriteHorizSpeed += m_dSpriteHorizSpeed;
                            }
                        }
                        else
                        {
                            spriteX = (int)bb3.Max.X - scalingXfactor;
                            game_object.m_dSpriteHorizSpeed += m_dSpriteHorizSpeed;
                        }
                    }
                }

            }
        }

        #endregion
    }
}
