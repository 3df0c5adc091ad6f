namespace Model.Files
{
    /// <summary>
    /// A row of a client data bulk import file.
    /// </summary>
    public class modBulkImportFlag
    {
    }
}
