// The start: does the engine's part. It registers the scenes, loads OptionLogin with the objects that
// live across scenes, runs frames until Application.Quit or the given game seconds, then prints what
// the screen shows (each active Text). Each further argument is a button press: the public method of
// that name on the screen, called two game seconds after the one before ("Method" or "Method=value").
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 20;
            SceneBuilder.Register();
            Engine.LoadScene("OptionLogin");
            foreach (string press in args.Skip(1))
            {
                Engine.Run(2);
                seconds -= 2;
                Press(press);
            }
            Engine.Run(seconds);
            Console.WriteLine("== " + Engine.CurrentScene + " ==");
            foreach (Text text in Engine.FindAll<Text>())
                if (text.text != "") Console.WriteLine(text.name + ": " + text.text);
        }

        static void Press(string press)
        {
            string[] part = press.Split('=', 2);
            foreach (MonoBehaviour behaviour in Engine.FindAll<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethod(part[0]);
                if (method == null || method.GetParameters().Any(p => p.ParameterType.IsArray)) continue;
                Console.WriteLine("> " + behaviour.GetType().Name + "." + press);
                method.Invoke(behaviour, method.GetParameters().Select(p => Argument(p.ParameterType, part.Length > 1 ? part[1] : "")).ToArray());
                return;
            }
            Console.WriteLine("> no button " + part[0]);
        }

        static object Argument(Type type, string value)
        {
            if (type == typeof(GameObject)) return GameObject.Find(value);
            if (type != typeof(InputField)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            var field = new GameObject(value).AddComponent<InputField>();
            field.text = value;
            return field;
        }
    }
}
