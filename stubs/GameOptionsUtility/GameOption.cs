// Stand-in for the GameOptionsUtility library (a Unity package of game options): the option base class that the
// game's own options (src/GameOptionsUtility) derive from. Each option keeps its values in PlayerPrefs itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GameOptionsUtility
{
    /// <summary>
    /// One option (graphics, controls...): a single instance per type, made on first use, and Apply, which pushes
    /// its values onto the game.
    /// </summary>
    public abstract class GameOption : ScriptableObject
    {
        private static readonly Dictionary<Type, GameOption> options = new Dictionary<Type, GameOption>();
        private static readonly List<GameOption> created = new List<GameOption>();

        public static T Get<T>() where T : GameOption
        {
            return (T)Get(typeof(T));
        }

        internal static GameOption Get(Type _type)
        {
            if (!options.TryGetValue(_type, out GameOption option) || option == null)
            {
                option = (GameOption)CreateInstance(_type);
                option.name = _type.Name;
                options[_type] = option;
                created.Add(option);
            }
            return option;
        }

        /// <summary>Every option type of the loaded assemblies, made if not yet, in the order they were made.</summary>
        internal static List<GameOption> GetAll()
        {
            foreach (Type type in FindOptionTypes())
            {
                Get(type);
            }
            return created.Where(o => o != null).ToList();
        }

        private static IEnumerable<Type> FindOptionTypes()
        {
            List<Type> found = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                found.AddRange(types.Where(t => typeof(GameOption).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters));
            }
            return found.OrderBy(t => t.FullName, StringComparer.Ordinal);
        }

        /// <summary>Pushes the option's values onto the game; each option says how.</summary>
        public virtual void Apply()
        {
        }
    }

    /// <summary>All the options at once.</summary>
    public static class GameOptions
    {
        /// <summary>Applies every option: each GameOption type that the game and this library define.</summary>
        public static void Apply()
        {
            foreach (GameOption option in GameOption.GetAll())
            {
                option.Apply();
            }
        }
    }
}
