/*
 * Every filter is a plain string with no check here, so an empty value, or a from value above its
 * to value, is passed on unchanged.
 */
namespace Model.Utility.Addon
{
    /// <summary>
    /// The clients to print address labels for.
    /// </summary>
    public class modPrintLabelParam
    {
        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string UDSClients { get; set; }
    }
}
