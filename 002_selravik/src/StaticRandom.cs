/*
 * StaticRandom shares one process-wide System.Random, created once in the static constructor. Its
 * overloads pass straight through, so upper bounds are exclusive.
 */
using System;

namespace VelvaLin.GameFramework {
    public static class StaticRandom {
        private static System.Random random;

        static StaticRandom() {
            random = new System.Random();
        }

        public static int Get() {
            return random.Next();
        }

        public static int Get(int maxValue) {
            return random.Next(maxValue);
        }

        public static int Get(int minValue, int maxValue) {
            return random.Next(minValue, maxValue);
        }

        public static double GetDouble() {
            return random.NextDouble();
        }
    }
}
