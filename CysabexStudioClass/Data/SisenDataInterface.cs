using System;
using System.Data;

namespace CysabexStudioClass.Data
{
    /// <summary>
    /// 数据库访问接口（SQL Server: SqlDBb，MySQL: MineVo.MySqlDataClass）
    /// </summary>
    public interface SisenDataInterface
    {
        void SetConn(string conntxt);
        DataTable DTList(string SqlCommStr);
        DataTable DTList(string SqlCmdText, string[] Items, object[] Values);
        DataTable DTList(string SqlCmdText, int StartNum, int MaxNum);
        DataSet DSList(string SqlCmdText);
        bool DbUpDate(DataTable UpdateDt, string TableName, string SqlCmdText);
        int GetDataTableCount(string TableName, string WhereStr);
        int GetDataTableCount(string TableName);
        bool ModifyDataBase(string SqlCmdText);
        bool ModifyDataBase(string SqlCmdText, string[] Items, object[] Values);
        bool InsertData(string TableName, string[] items, object[] values);
        bool ModifyData(string TableName, string WhereName, string WhereValue, string[] Items, object[] values);
    }
}
