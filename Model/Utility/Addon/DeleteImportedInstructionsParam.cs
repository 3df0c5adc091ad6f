using System;
namespace Model.Utility.Addon
{
    /// <summary>
    /// The imported instructions to delete: their instruction code, execution date and import batch.
    /// </summary>
    public class DeleteImportedInstructionsParam
    {
        public int NINSTRUCTIONCODE { get; set; }

        public DateTime FromDate { get; set; }

        public string CBATCHNO { get; set; }
    }
}
