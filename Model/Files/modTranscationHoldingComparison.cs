using System;

namespace Model.Files
{
    /// <summary>
    /// The criteria of the reconciliation of transactions against holdings.
    /// </summary>
    public class modTranscationHoldingComparison
    {
        public DateTime? DASONDATE { get; set; }

        public string ServerOutputPath { get; set; }

        public string LocalOutputPath { get; set; }
    }
}
