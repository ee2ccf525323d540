// Stand-in for the Unity engine's Application, Debug, UnityException and script attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // Host API: the setter lets the host choose the path; by default the app's folder + "Assets".
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message);

        /// <summary>
        /// An error goes to standard output as a plain line with an "Error: " prefix, unlike Unity,
        /// which logs it at error severity.
        /// </summary>
        public static void LogError(object message) => Write("Error: " + message);

        public static void LogException(Exception exception) => Write(exception);

        static void Write(object line)
        {
            Console.Out.WriteLine(line);
            Console.Out.Flush();
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponentAttribute : Attribute
    {
        internal readonly Type type;

        public RequireComponentAttribute(Type type) => this.type = type;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrderAttribute : Attribute
    {
        public DefaultExecutionOrderAttribute(int order) => this.order = order;

        public int order { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute
    {
    }
}
