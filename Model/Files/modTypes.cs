namespace Model.Files
{
    /// <summary>
    /// The kinds of depository files imported and exported.
    /// </summary>
    public static class modTypes
    {
        public enum ImportTypes
        {
            Dem_Phy_Clt,
            ImportClientPOAMapping,
            ImportCorporateSignature,
            ImportGlobalInstructionsResponse,
            ImportInstructionResponse,
            ImportPledgeRequest,
            ImportPledgeStatus,
            Pledge,
            Rem_Phy_Clt,
            Rem_Phy_Iss_Pri
        }
    }
}
