// Plain stand-in of the Unity engine: components without a picture or sound of their own (Collider, BoxCollider,
// Camera, Animation, ParticleSystem, AudioSource, AudioClip), the Android device (AndroidJavaClass/Object,
// answering from UnityEngine.Host) and WWW/WWWForm (real HTTP through HttpClient).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float orthographicSize = 5f;
        public Shader replacementShader;

        /// <summary>The camera now drawing: nothing is drawn here, so none.</summary>
        public static Camera current
        {
            get { return null; }
        }

        /// <summary>
        /// Only the shader is kept; replacementTag is ignored, while Unity uses the tag to choose
        /// which subshaders of the replacement shader draw each object.
        /// </summary>
        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            replacementShader = shader;
        }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public bool enabled;
        public WrapMode wrapMode = WrapMode.Default;
    }

    /// <summary>Clips are not shipped, so each has no length: a clip that plays once is over at once, a looping
    /// one plays until stopped.</summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode = WrapMode.Default;

        /// <summary>
        /// Asking for a name that was never added creates and keeps a new empty state, whereas
        /// Unity's indexer gives null for a clip the component doesn't have.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    s = new AnimationState();
                    s.name = name;
                    states[name] = s;
                }
                return s;
            }
        }

        private bool Loops(AnimationState s)
        {
            WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
            return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
        }

        /// <summary>
        /// Plays whichever state the dictionary yields first and gives false when no state was ever
        /// made, while Unity plays the component's default clip.
        /// </summary>
        public bool Play()
        {
            foreach (AnimationState s in states.Values)
            {
                return Play(s.name);
            }
            return false;
        }

        /// <summary>
        /// Any name succeeds and returns true, since the indexer makes a state for it; Unity
        /// returns false when there is no clip of that name.
        /// </summary>
        public bool Play(string animation)
        {
            foreach (AnimationState s in states.Values)
            {
                s.enabled = false;
            }
            AnimationState state = this[animation];
            state.enabled = true;
            state.time = 0f;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values)
            {
                s.enabled = false;
            }
        }

        public void Stop(string name)
        {
            this[name].enabled = false;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s;
            return states.TryGetValue(name, out s) && s.enabled && Loops(s);
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states.Values)
                {
                    if (s.enabled && Loops(s))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

    public class ParticleSystem : Component
    {
        private bool playing;

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>
        /// Reports only the play flag, so Stop makes it false at once; Unity's IsAlive stays true
        /// while emitted particles are still alive after stopping.
        /// </summary>
        public bool IsAlive()
        {
            return playing;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }

    /// <summary>Playing prints "sound: &lt;clip name&gt;" to Host.Out.</summary>
    public class AudioSource : Behaviour
    {
        private bool playing;
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public bool isPlaying
        {
            get { return playing; }
        }

        /// <summary>
        /// The flag stays set until Stop, even for a clip that does not loop or for no clip at all,
        /// whereas Unity clears isPlaying when a clip finishes.
        /// </summary>
        public void Play()
        {
            playing = true;
            if (clip != null && !mute)
            {
                Debug.Write("sound: " + clip.name);
            }
        }

        public void Stop()
        {
            playing = false;
        }
    }

    /// <summary>The Java side of the device: the activity answers GetDeviceId, Getbattery and obtainWifiInfo
    /// from Host.DeviceId, Host.Battery and Host.Wifi.</summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Convert.ChangeType(Answer(methodName), typeof(T));
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        private string Answer(string methodName)
        {
            if (className == "android.app.Activity")
            {
                switch (methodName)
                {
                    case "GetDeviceId":
                        return Host.DeviceId;
                    case "Getbattery":
                        return Host.Battery;
                    case "obtainWifiInfo":
                        return Host.Wifi;
                }
            }
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class WWWForm
    {
        private readonly StringBuilder fields = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (fields.Length > 0)
            {
                fields.Append('&');
            }
            fields.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(fields.ToString()); }
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }
    }

    /// <summary>A real HTTP request (GET, or POST of a form) running in the background; yield it in a coroutine,
    /// then read text or error.</summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private volatile bool done;
        private byte[] body = new byte[0];
        private string failure;
        public readonly string url;

        public WWW(string url)
        {
            this.url = url;
            Start(new HttpRequestMessage(HttpMethod.Get, url));
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Content = new ByteArrayContent(form.data);
            request.Content.Headers.TryAddWithoutValidation("Content-Type", form.headers["Content-Type"]);
            Start(request);
        }

        private void Start(HttpRequestMessage request)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.SendAsync(request))
                    {
                        body = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    failure = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
                done = true;
            });
        }

        public bool isDone
        {
            get { return done; }
        }

        public string error
        {
            get { return done ? failure : null; }
        }

        public byte[] bytes
        {
            get { return done ? body : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }
}
