using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace SoundSwitcherClass
{
    /// <summary>
    /// One named sound: the loaded effect for one-shot plays and a single instance for looped or
    /// stoppable playback.
    /// </summary>
    class Sound
    {
        public string name;
        public SoundEffect effect;
        public SoundEffectInstance instance;
    }


    public static class SoundSwitcher
    {
        static List<Sound> SoundList = new List<Sound>();//звуки в игре

        /// <summary>
        /// Global on/off; playback is also blocked whenever the media player is playing music.
        /// </summary>
        private static bool switcher = true;//вкл/выкл звука в игре

        public static ContentManager Content;//для звуков


        //Меняет состояние звука в игре
        public static void ChangeSwitcher(bool ChangeToState, bool resumeAllPaused)
        {
            switcher = ChangeToState;
            // When false, only the flag changes and sounds already playing keep playing.
            if (resumeAllPaused)//если включен вывод на паузу/восстановление
            {
                if (!ChangeToState)//игра выключает звук
                {
                    AllSoundsPause();//ставим все звуки на паузу
                }
                // Resume happens only if no user music is playing, so game sounds never play over
                // it.
                if (ChangeToState && MediaPlayer.State != MediaState.Playing)//включает звук
                {
                    AllSoundsUnPause();//если было состояние на паузе - запускает его обратно
                }
            }
        }

        //Вернёт текущее состояние - вкл/выкл
        public static bool Switcher
        {
            get { return switcher; }
        }


        //добавить звук в список
        //имя, путь к файлу, флаг повтора
        public static void AddSound(string name, string pathToSound, bool isLooped)
        {
            try
            {
                // Names must be unique, because every lookup below acts on the name match.
                foreach (Sound s in SoundList)
                {
                    if (s.name == name)
                    {
                        throw new Exception("Повторяющееся имя файла в коллекции");
                    }
                }
                Sound _sound = new Sound();
                _sound.name = name;
                _sound.effect = Content.Load<SoundEffect>(pathToSound);
                _sound.instance = _sound.effect.CreateInstance();
                _sound.instance.IsLooped = isLooped;
                SoundList.Add(_sound);
            }
            catch (Exception ex)
            {
                // Rethrowing keeps only the message; the original exception type and stack are
                // lost.
                throw new Exception(ex.Message);
            }     
        }

        //Изменить Pitch звука
        public static void ChangePitch(string name, float Pitch)
        {
            foreach (Sound s in SoundList)
            {
                if (s.name == name)
                {
                    // Pitch is capped at 1.0 from above only; values below -1.0 are passed through
                    // as given.
                    if(Pitch <= 1.0f)s.instance.Pitch = Pitch;
                    else s.instance.Pitch = 1.0f;
                }
            }
        }

        //Посмотреть зациклен ли звук
        public static bool ViewLoopedState(string name)
        {
            foreach (Sound s in SoundList)
            {
                if (s.name == name)
                {
                    return s.instance.IsLooped;
                }
            }
            // An unknown name reads as not looped.
            return false;
        }

        //Изменить зациклен ли звук
        public static void ChangeLoopedState(string name, bool isLooped)
        {
            foreach (Sound s in SoundList)
            {
                if (s.name == name)
                {
                    s.instance.IsLooped = isLooped;
                }
            }
        }

        //Остановить все звуки
        public static void AllSoundsStop()
        {
            foreach (Sound s in SoundList)
            {
                // Stops immediately rather than letting the sound finish.
                s.instance.Stop(true);
            }
        }

        //Перевести все звуки на паузу
        public static void AllSoundsPause()
        {
            foreach (Sound s in SoundList)
            {
                // Only playing instances are paused, so stopped sounds stay stopped on resume.
                if (s.instance.State == SoundState.Playing)
                    s.instance.Pause();
            }
        }

        //Перевести все звуки обратно с паузы
        public static void AllSoundsUnPause()
        {
            // Same music check as playback, so unpausing never layers game sounds over the
            // player's music.
            if (switcher && MediaPlayer.State != MediaState.Playing)
                foreach (Sound s in SoundList)
                {
                    if (s.instance.State == SoundState.Paused)
                        s.instance.Resume();
                }
        }

        //Удаляет указанный звук из класса
        public static void DeleteSound(string name)
        {
            foreach (Sound s in SoundList)
            {
                if (s.name == name)
                {
                    // Break is required: removing from the list while the foreach continues would
                    // throw. The instance is disposed, which also stops it if it is playing.
                    s.instance.Dispose();
                    SoundList.Remove(s);
                    break;
                }
            }
        }

        //Чистить коллекцию звуков
        public static void DeleteAllSound()
        {
            // Instances are disposed, which also stops anything still playing.
            foreach (Sound s in SoundList)
                s.instance.Dispose();
            SoundList.Clear();
        }

        //Эффект
        public static void playSound(string name, bool play)
        {
            playSoundForAll(name, play, 1.0f, 0f, 0f);
        }

        //Эффект с громкостью
        public static void playSound(string name, bool play, float volume)
        {
            playSoundForAll(name, play, volume, 0f, 0f);
        }

        //Полный эффект - воспроизвести/остановить/громкость/тон/панорамирование (-1 - левый, 0 - центр, 1 - правый)
        public static void playSound(string name, bool play, float volume, float pitch, float pan)
        {
            playSoundForAll(name, play, volume, pitch, pan);
        }

        //Проигрывает зациклиный звук или просто фоновый трек
        private static void playSoundForAll(string name, bool play, float volume, float pitch, float pan)
        {
            // If sound is off, music is playing or play is false, the named instance is stopped
            // instead.
            if (switcher && play != false && MediaPlayer.State != MediaState.Playing)
            {
                foreach (Sound s in SoundList)
                {
                    if (name == s.name)
                    {     
                        // A sound that is already playing is not restarted; only its volume, pitch
                        // and pan change.
                        if (s.instance.State == SoundState.Stopped)
                        {
                            s.instance.Play();
                        }
                        else
                        if (s.instance.State == SoundState.Paused)
                        {
                            s.instance.Play();
                        }

                        s.instance.Volume = volume;
                        s.instance.Pitch = pitch;
                        s.instance.Pan = pan;
                    }
                }
            }
            else
                foreach (Sound s in SoundList)
                {
                    if (name == s.name)
                    {
                        s.instance.Stop();
                    }
                }
        }

        //Разные варианты необходимые для того, чтобы частично сократить код

        //Эффект
        public static void playEffect(string name)
        {
            playEffectForAll(name, 1.0f, 0f, 0f);
        }

        //Эффект с громкостью
        public static void playEffect(string name, float volume)
        {
            playEffectForAll(name, volume, 0f, 0f);
        }

        //Полный эффект - воспроизвести/остановить/громкость/тон/панорамирование (-1 - левый, 0 - центр, 1 - правый)
        public static void playEffect(string name, float volume, float pitch, float pan)
        {
            playEffectForAll(name, volume, pitch, pan);
        }


        //Проигрывает звук
        private static void playEffectForAll(string name, float volume, float pitch, float pan)
        {
            if (switcher && MediaPlayer.State != MediaState.Playing)
            {
                foreach (Sound s in SoundList)
                {
                    if (name == s.name)
                    {
                        // Fire-and-forget play from the effect itself, so the same effect can
                        // overlap with itself and cannot be stopped later.
                        s.effect.Play(volume, pitch, pan);
                    }
                }
            }
        }
        
    }
}
