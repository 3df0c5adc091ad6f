// Stand-in for Enterprise Library Data's DataReaderWrapper (see Database.cs): the reader that
// Database.ExecuteReader returns, handing every call on to the provider's reader in InnerReader.
using System;
using System.Data;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// This stub is concrete with a public constructor, while Enterprise Library's
    /// DataReaderWrapper is abstract and its constructor protected, so here it can be created
    /// directly.
    /// </summary>
    public class DataReaderWrapper : IDataReader
    {
        private readonly IDataReader innerReader;

        public DataReaderWrapper(IDataReader innerReader)
        {
            this.innerReader = innerReader;
        }

        public IDataReader InnerReader => innerReader;

        public int Depth => innerReader.Depth;
        public bool IsClosed => innerReader.IsClosed;
        public int RecordsAffected => innerReader.RecordsAffected;
        public int FieldCount => innerReader.FieldCount;
        public object this[int i] => innerReader[i];
        public object this[string name] => innerReader[name];

        public void Close() => innerReader.Close();
        public void Dispose() => innerReader.Dispose();
        public DataTable GetSchemaTable() => innerReader.GetSchemaTable();
        public bool NextResult() => innerReader.NextResult();
        public bool Read() => innerReader.Read();

        public bool GetBoolean(int i) => innerReader.GetBoolean(i);
        public byte GetByte(int i) => innerReader.GetByte(i);
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) => innerReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        public char GetChar(int i) => innerReader.GetChar(i);
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) => innerReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        public IDataReader GetData(int i) => innerReader.GetData(i);
        public string GetDataTypeName(int i) => innerReader.GetDataTypeName(i);
        public DateTime GetDateTime(int i) => innerReader.GetDateTime(i);
        public decimal GetDecimal(int i) => innerReader.GetDecimal(i);
        public double GetDouble(int i) => innerReader.GetDouble(i);
        public Type GetFieldType(int i) => innerReader.GetFieldType(i);
        public float GetFloat(int i) => innerReader.GetFloat(i);
        public Guid GetGuid(int i) => innerReader.GetGuid(i);
        public short GetInt16(int i) => innerReader.GetInt16(i);
        public int GetInt32(int i) => innerReader.GetInt32(i);
        public long GetInt64(int i) => innerReader.GetInt64(i);
        public string GetName(int i) => innerReader.GetName(i);
        public int GetOrdinal(string name) => innerReader.GetOrdinal(name);
        public string GetString(int i) => innerReader.GetString(i);
        public object GetValue(int i) => innerReader.GetValue(i);
        public int GetValues(object[] values) => innerReader.GetValues(values);
        public bool IsDBNull(int i) => innerReader.IsDBNull(i);
    }
}
