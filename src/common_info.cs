/*
 * Declares the game's shared vocabulary as enumerations: screen states, match modes, projectile
 * kinds, animation playback styles, fighter actions, stages, characters, input slots and a
 * three-state paction, plus a struct for one arcade level. Contains no logic of its own.
 */
using System;



namespace WindowsGame1
{
    /*  A list of game states for the game to keep track of */
    public enum GameState
    {
        /// <summary>
        /// Members are numbered from 0 upward in declaration order, so inserting one shifts every
        /// later value for any code that stores or casts them.
        /// </summary>
        None,

        LoadTextures,
        ErrorPage,

        GameOffer,

        Booting,
        Started,
        Intro,

        LoadPrelude,
        Prelude,

        PreGame,

        StartScreen,
        StartMenu,
        Bios,
        TopScores,
        PlayGame,
        SelectScreen,
        PowerUps,
        PauseMenu,
        Victory,
        Credits,
        LoadEnding,
        Ending,
        Continue,
        Quit,
        QuitToMain,
        QuitToSelect,

        Loading,
        Options,
        ArtWork,
        HowToPlay,
        LoadOptions
    }

    public enum GameType
    {
        Single,
        Practice,
        Versus,
        TeamVS,
        Cooperative,
        Options,
        None
    }

    public enum LightingType
    {
        InGame,
        Menu
    }


    public enum ProjectileType
    {
        Peashooter,
        MachineGun,
        Beam,
        KiBlast,
        BFG,
        parabolic,
        fireball,
        star,
        headfire
    }

    public enum TextureType
    {
        Continuous,
        Hold,
        Once,
        Holding,
        OnceHold,
        Combo,
        Projectile
    }

    public enum action
    {
        stand,
        run,
        jump,
        punch,
        spunch,
        kick,
        skick,
        block,
        super,
        death,
        hurt,
        sblock,
        ko,
        stillj,
        fall,
        airb,
        sp1,
        sp2,
        win,
        combo
    }
    /// <summary>
    /// Value type: copying an element out of an array into a local and editing it leaves the
    /// array's element unchanged.
    /// </summary>
    public struct arcade_Level
    {
        public String char_name;
        public int bg;
        public int bgm;
    }

    public enum bg
    {
        mars,
        metal,
        stars,
        ice,
        water,
        sewers,
        jungle,
        stickw,
        caves,
        funky,
        lava
    }

    public enum characters
    {
        bigguy,
        stickgirl,
        bilto,
        lily,
        guard,
        stickman,
        queeve,
        ant,
        fosforo,
        jmaikbot,
        yaatom
    }

    /*    Input value */
    public enum control
    {
        up,
        down,
        left,
        right,
        upleft,
        upright,
        downleft,
        downright,

        /// <summary>
        /// p and k continue the count after downright; several of the slots below are given Xbox
        /// button names further down.
        /// </summary>
        p,k,
        sp, sk,
        input,
        drop,
        blk,
        item,
        pwrup,
        pause,
        start,
        back,
        //Dpad
        dup,
        ddown,
        dleft,
        dright,
        none,
        //Xbox controller names of the same slots
        r = right, l = left,
        a = k, x = p, y = sp, b = sk,
        rt = pwrup, lb = pwrup,
        /// <summary>
        /// A member added after this line would be numbered blk + 1, which is the same value as
        /// item.
        /// </summary>
        lt = blk, rb = blk
    }

    public enum paction
    {
        live,
        impact,
        dead
    }
}
