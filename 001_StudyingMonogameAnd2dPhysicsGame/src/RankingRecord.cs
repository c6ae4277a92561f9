/*
 * Serializable pair of a name and a score for one ranking entry. The setters are private, so
 * changing an entry means creating a new record.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;

namespace vector_survive
{
    [Serializable]
    class RankingRecord
    {
        public RankingRecord(string name, int score)
        {
            Name = name;
            Score = score;
        }

        public string Name { get; private set; }
        public int Score { get; private set; }
    }
}
