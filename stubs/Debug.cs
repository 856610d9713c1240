// Stand-in for the Unity engine: Debug and Application, printing to standard output.
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        French,
        Unknown
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            System.Console.WriteLine("Warning: " + message);
        }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            // Any culture but French gives English; Unity reports the device's own language.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? SystemLanguage.French : SystemLanguage.English; }
        }

        public static void OpenURL(string url)
        {
            System.Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}
