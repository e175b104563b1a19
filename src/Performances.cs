using UnityEngine;

namespace SpaceCraft
{

    public static class Performances
    {
        /// <summary>
        /// Percentages by which a value is reduced at each level of lower graphic quality.
        /// </summary>
        public static class LowFPSLevel
        {
            public const int low = 10;
            public const int medium = 20;
            public const int high = 30;
        }

        public static int ReduceIntAccordingToLevel(int _valueToReduce, int _percentReduceByLevel)// we need to put a negative float for perf to increase
        {
            // Integer division truncates, e.g. 10 with -30 at level 1 gives 10 + 300/100 = 13; the
            // result is clamped at 0.
            int changedValue = _valueToReduce - (_valueToReduce * _percentReduceByLevel * GetChangeValueForLevel()) / 100;
            return changedValue >= 0 ? changedValue : 0;
        }
        public static float ReduceFloatAccordingToLevel(float _valueToReduce, int _percentReduceByLevel)// we need to put a negative float for perf to increase
        {
            float changedValue = _valueToReduce - (_valueToReduce * _percentReduceByLevel * GetChangeValueForLevel()) / 100f;
            return changedValue < 0f ? 0 : changedValue;
        }

        /// <summary>
        /// Maps quality 5 to 4 onto levels -1 to 2, and everything else to 3 or 4; level 0 (quality
        /// 4) leaves values unchanged.
        /// </summary>
        static int GetChangeValueForLevel()
        {
            return GameOptionsUtility.GameOption.Get<GameOptionsUtility.GraphicOption>().quality switch
            {
                5 => -1,
                4 => 0,
                3 => 1,
                2 => 2,
                1 => 3,
                _ => 4
                ,
            };
        }
        static float execTime;

        /// <summary>
        /// Logs only in the editor; one shared start time means nested measurements overwrite each
        /// other.
        /// </summary>
        public static void ExecutionTime(bool _start, string _identifier = "")
        {
            if (!Application.isEditor)
            {
                return;
            }
            if (_start)
            {
                execTime = Time.realtimeSinceStartup;
            }
            else
            {
                Debug.Log("Execution time for " + _identifier +" : "+ (Time.realtimeSinceStartup - execTime).ToString("F30"));
            }
        }
    }
}
