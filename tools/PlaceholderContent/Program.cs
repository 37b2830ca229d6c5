// Writes the game's placeholder content into the folder given (the built Content/): every texture as a
// plain single-colour image (48x48, which cuts into every frame grid the code asks for), every SoundEffect
// as a short silent sound, and every XACT bank (.xgs/.xwb/.xsb) with the cues the code asks for, each
// playing one silent wave. The art and sound of the game itself are not part of this repository.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Writes the game's content files under the folder named by the first argument. Main builds each
/// asset path from fixed name lists and hands it to Texture, Sound or Xact. Texture and Sound build
/// an object body in memory, and Xnb wraps that body in an XNB header and saves it through Create.
/// Xact writes its three bank files through Create directly. Every write resolves against root, so
/// Main must set root before anything else runs.
/// </summary>
static class Program
{
    static readonly string[] characters = { "bigguy", "stickgirl", "bilto", "lily", "guard", "stickman", "queeve", "ant", "fosforo", "j-maik-bot", "yaatom" };
    static readonly string[] stages = { "mars", "metal", "stars", "ice", "water", "sewers", "jungle", "stickw", "caves", "funky", "lava" };
    static readonly string[] projectiles = { "fireball", "redfireball", "rock", "star", "bullet", "bazooka", "flameball", "cube", "slash", "sword" };
    static readonly string[] animations = { "run", "jump", "still", "punch", "spunch", "kick", "skick", "block", "death", "hurt", "stilljump", "falling", "airblock", "special1", "special2", "combo", "win" };

    /// <summary>
    /// Samples = 22050 / 10 = 2205 sixteen-bit samples, which is 4410 bytes of audio data per sound
    /// or wave.
    /// </summary>
    const int Size = 48, Rate = 22050, Samples = Rate / 10;

    /// <summary>
    /// Set only in Main; Create prefixes every relative asset path with it.
    /// </summary>
    static string root;

    static void Main(string[] args)
    {
        // Running with no argument throws here, before any file is written.
        root = args[0];
        foreach (string t in new[] { "graphics/vs", "graphics/paused", "graphics/titlescreen", "graphics/gameinfo", "graphics/Logo", "graphics/gradient_bd",
            "graphics/fx/hit", "graphics/controller/xbox_controller", "graphics/controller/a_btn", "graphics/controller/b_btn", "graphics/controller/x_btn",
            "graphics/controller/scroll", "graphics/display/health", "graphics/display/bar", "graphics/display/barEnergy", "graphics/display/box",
            "graphics/display/selected", "graphics/menus/select", "graphics/menus/menu_strip1", "graphics/select/locked", "graphics/select/random",
            "backgrounds/story_bg", "backgrounds/blue", "backgrounds/ending_bg", "backgrounds/offer", "backgrounds/options", "backgrounds/collage",
            "backgrounds/collage2", "backgrounds/planet" })
            Texture(t, false);
        // Passing true writes a fully transparent image; the _fore stage layers below are written
        // the same way.
        Texture("backgrounds/bgm3f", true);
        foreach (string c in characters)
        {
            // Each character also gets five textures named after it, one in each of these folders.
            foreach (string t in new[] { "graphics/action/", "graphics/display/", "graphics/select/", "graphics/story/", "endings/" })
                Texture(t + c, false);
            foreach (string a in animations)
                Texture("characters/" + c + "/textures/" + a, false);
            foreach (string s in new[] { "dying", "hurting", "fireball", "kick", "punch", "jump", "win" })
                Sound("characters/" + c + "/sounds/" + s);
        }
        foreach (string s in stages)
        {
            Texture("backgrounds/" + s + "/" + s, false);
            Texture("backgrounds/" + s + "/" + s + "_preview", false);
            Texture("backgrounds/" + s + "/" + s + "_fore", true);
            Texture("level_objects/platforms/" + s + "_plat", false);
            Texture("level_objects/platforms/" + s + "/textures/fireball", false);
            // Each stage folder gets its own bank set with a single cue, fireballsound.
            Xact("level_objects/platforms/" + s + "/sounds", "fx.xgs", "fireballsound");
        }
        foreach (string p in projectiles)
        {
            Texture("graphics/fx/" + p + "/textures/" + p, false);
            Sound("graphics/fx/" + p + "/sounds/fireballsound");
            Sound("graphics/fx/" + p + "/sounds/explode");
        }
        foreach (string s in new[] { "blocksound", "bubbles", "slash", "hit", "comboHit" })
            Sound("sounds/fx/" + s);
        // Eight named cues plus one per stage give this bank 19 cues.
        Xact("sounds/bgm/bgm1", "bgm.xgs", new[] { "logo", "startscreen", "selmusic", "load", "story", "credits", "ending", "winnerMusic" }.Concat(stages).ToArray());
        Xact("sounds/fx", "sfx.xgs", "ready", "menu", "selected", "exit", "rush", "super", "fight", "winner", "counter", "jump", "punch", "hurting");
        // The 11 characters plus random give 12 cues.
        Xact("sounds/selectscreen", "selection.xgs", characters.Concat(new[] { "random" }).ToArray());
    }

    static BinaryWriter Create(string path)
    {
        // File.Create replaces any file already at the path. The caller owns the returned writer
        // and must dispose it.
        path = Path.Combine(root, path);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        return new BinaryWriter(File.Create(path));
    }

    // An .xnb file: header, one type reader, no shared resources, then the object.
    static void Xnb(string asset, string reader, byte[] body)
    {
        var data = new MemoryStream();
        var w = new BinaryWriter(data);
        w.Write(Encoding.ASCII.GetBytes("XNBd"));
        w.Write((byte)5);
        w.Write((byte)0);
        // Total file size, not yet known. Seeking to offset 6, just after the four magic bytes and
        // the two single-byte fields, overwrites it once the whole file is in memory.
        w.Write(0);
        w.Write7BitEncodedInt(1);
        w.Write("Microsoft.Xna.Framework.Content." + reader);
        w.Write(0);
        w.Write7BitEncodedInt(0);
        // Index 1 selects the first, and only, type reader for the object that follows.
        w.Write7BitEncodedInt(1);
        w.Write(body);
        w.Seek(6, SeekOrigin.Begin);
        w.Write((int)data.Length);
        using (BinaryWriter file = Create(asset + ".xnb"))
            file.Write(data.ToArray());
    }

    // Color format, one level; its colour comes from its name, or transparent for an overlay.
    static void Texture(string asset, bool transparent)
    {
        // The sum wraps on overflow. For "a" it gives 17 * 31 + 97 = 624, so the colour is (24 +
        // 80, 24 + 4, 24 + 0) = (104, 28, 24). Masking with 0x5f keeps each channel between 24 and
        // 119 even when the hash is negative.
        int hash = asset.Aggregate(17, (h, ch) => h * 31 + ch);
        byte[] rgba = { (byte)(24 + (hash & 0x5f)), (byte)(24 + ((hash >> 7) & 0x5f)), (byte)(24 + ((hash >> 14) & 0x5f)), 255 };
        var body = new MemoryStream();
        var w = new BinaryWriter(body);
        // Format 0, then 48 x 48, one mip level, and 9216 bytes of pixel data.
        w.Write(0);
        w.Write(Size);
        w.Write(Size);
        w.Write(1);
        w.Write(Size * Size * 4);
        for (int i = 0; i < Size * Size; i++)
            w.Write(transparent ? new byte[4] : rgba);
        Xnb(asset, "Texture2DReader", body.ToArray());
    }

    // 16-bit mono PCM, a tenth of a second of silence.
    static void Sound(string asset)
    {
        var body = new MemoryStream();
        var w = new BinaryWriter(body);
        // An 18-byte WAVEFORMATEX follows: PCM, one channel, 22050 Hz, 44100 bytes per second,
        // 2-byte blocks, 16 bits, no extra bytes.
        w.Write(18);
        w.Write((short)1);
        w.Write((short)1);
        w.Write(Rate);
        w.Write(Rate * 2);
        w.Write((short)2);
        w.Write((short)16);
        w.Write((short)0);
        w.Write(Samples * 2);
        w.Write(new byte[Samples * 2]);
        // Loop start and loop length are both zero, and the duration is 2205 * 1000 / 22050 = 100
        // ms.
        w.Write(0);
        w.Write(0);
        w.Write(Samples * 1000 / Rate);
        Xnb(asset, "SoundEffectReader", body.ToArray());
    }

    // XACT settings (one category, no variables), a wave bank "Wave Bank" holding one silent wave, and a
    // sound bank whose cues each play that wave.
    static void Xact(string folder, string settings, params string[] cues)
    {
        using (BinaryWriter w = Create(folder + "/" + settings))
        {
            w.Write(Encoding.ASCII.GetBytes("XGSF"));
            w.Write((short)0);
            w.Write((short)42);
            w.Write(new byte[11]);
            w.Write((short)1);
            w.Write(new byte[12]);
            w.Write(77);
            w.Write(87);
            w.Write(new byte[16]);
            w.Write(87);
            w.Write(87);
            w.Write(new byte[12]);
            w.Write((byte)0xff);
            w.Write(new byte[8]);
            w.Write((byte)0);
            w.Write(Encoding.ASCII.GetBytes("Default\0"));
        }
        using (BinaryWriter w = Create(folder + "/Wave Bank.xwb"))
        {
            w.Write(Encoding.ASCII.GetBytes("WBND"));
            w.Write(46);
            w.Write(46);
            // Offset and length pairs for the bank's segments. Bank data starts at 52 and runs 84
            // bytes, the one 24-byte entry follows at 136, and the wave data starts at 160 with
            // 4410 bytes. The writes below must keep exactly these sizes.
            int[] segments = { 52, 84, 136, 24, 0, 0, 0, 0, 160, Samples * 2 };
            foreach (int s in segments)
                w.Write(s);
            w.Write(0);
            w.Write(1);
            w.Write(Name64("Wave Bank"));
            w.Write(24);
            w.Write(64);
            w.Write(4);
            w.Write(0);
            // Packs one channel at bit 2, the 22050 rate from bit 5, 2 at bit 23, and the top bit
            // into one int. 1 << 31 makes the int negative, but it still writes those same four
            // bytes.
            w.Write(0 | 1 << 2 | Rate << 5 | 2 << 23 | 1 << 31);
            w.Write(0);
            w.Write(Samples * 2);
            w.Write(0);
            w.Write(0);
            w.Write(new byte[Samples * 2]);
        }
        using (BinaryWriter w = Create(folder + "/Sound Bank.xsb"))
        {
            // Cue names are stored end to end, each ending in a zero byte. For ready and menu that
            // is 11 bytes.
            byte[] names = Encoding.ASCII.GetBytes(string.Join("\0", cues) + "\0");
            // The offsets follow the write order. The fields up to the offset table take 74 bytes,
            // the 64-byte bank name ends at 138, the 11-byte variation block ends at 149, and each
            // cue adds 15 bytes. With 12 cues the names therefore start at 149 + 180 = 329.
            int bankNames = 74, variation = bankNames + 64, complex = variation + 11, cueNames = complex + 15 * cues.Length;
            w.Write(Encoding.ASCII.GetBytes("SDBK"));
            w.Write((short)0);
            w.Write((short)43);
            w.Write(new byte[11]);
            w.Write((short)0);
            w.Write((short)cues.Length);
            w.Write((short)0);
            w.Write((short)cues.Length);
            w.Write((byte)1);
            w.Write((short)0);
            w.Write((short)names.Length);
            w.Write((short)0);
            foreach (int offset in new[] { 0, complex, cueNames, 0, variation, 0, bankNames, 0, 0, 0 })
                w.Write(offset);
            w.Write(Name64("Wave Bank"));
            w.Write((short)1);
            w.Write((short)(4 << 3));
            w.Write(new byte[4]);
            w.Write((short)0);
            w.Write((byte)0);
            // Each cue record is 1 + 4 + 4 + 6 = 15 bytes. Its size must match the 15 used for
            // cueNames above.
            foreach (string cue in cues)
            {
                w.Write((byte)0);
                w.Write(variation);
                w.Write(0);
                w.Write(new byte[6]);
            }
            w.Write(names);
        }
    }

    /// <summary>
    /// Returns a zero-padded 64-byte field. A name longer than 64 bytes makes CopyTo throw.
    /// </summary>
    static byte[] Name64(string name)
    {
        byte[] field = new byte[64];
        Encoding.ASCII.GetBytes(name).CopyTo(field, 0);
        return field;
    }
}
