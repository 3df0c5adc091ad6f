namespace Model.Files
{
    /// <summary>
    /// An export of instructions to a file.
    /// </summary>
    public class TempExportInstruction
    {
        public string Option { get; set; }

        public string FileName { get; set; }

        public string Format { get; set; }
    }
}
