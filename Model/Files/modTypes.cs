namespace Model.Files
{
    /// <summary>
    /// The kinds of the files the back office imports and exports.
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
