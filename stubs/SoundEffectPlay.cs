// XNA 3.1's SoundEffect.Play(volume, pitch, pan, loop), which returned the playing instance; MonoGame has
// no such overload, so this hands on to MonoGame's SoundEffectInstance.
namespace Microsoft.Xna.Framework.Audio
{
    public static class SoundEffectPlay
    {
        public static SoundEffectInstance Play(this SoundEffect sound, float volume, float pitch, float pan, bool loop)
        {
            SoundEffectInstance instance = sound.CreateInstance();
            instance.Volume = volume;
            instance.Pitch = pitch;
            instance.Pan = pan;
            instance.IsLooped = loop;
            instance.Play();
            return instance;
        }
    }
}
