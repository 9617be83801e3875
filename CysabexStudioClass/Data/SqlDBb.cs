using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace CysabexStudioClass.Data
{
    /// <summary>
    /// SQL Server 数据库访问（System.Data.SqlClient），行为同 MineVo.MySqlDataClass：出错时异常抛给调用方
    /// </summary>
    public class SqlDBb : SisenDataInterface
    {
        public string SqlConnStr;
        private static readonly string[] NoItems = new string[0];
        private static readonly object[] NoValues = new object[0];

        public SqlDBb(string conntxt)
        {
            SqlConnStr = conntxt;
        }

        public void SetConn(string conntxt)
        {
            SqlConnStr = conntxt;
        }

        public DataSet DSList(string SqlCmdText)
        {
            return Fill(SqlCmdText, NoItems, NoValues, DA =>
            {
                DataSet _DataSet = new DataSet();
                DA.Fill(_DataSet);
                return _DataSet;
            });
        }

        public DataTable DTList(string SqlCmdText)
        {
            return DTList(SqlCmdText, NoItems, NoValues);
        }

        public DataTable DTList(string SqlCmdText, string[] Items, object[] Values)
        {
            return Fill(SqlCmdText, Items, Values, DA =>
            {
                DataTable _DataTable = new DataTable();
                DA.Fill(_DataTable);
                return _DataTable;
            });
        }

        // 分页：从第 StartNum 条起取 MaxNum 条
        public DataTable DTList(string SqlCmdText, int StartNum, int MaxNum)
        {
            return Fill(SqlCmdText, NoItems, NoValues, DA =>
            {
                DataTable _DataTable = new DataTable();
                DA.Fill(StartNum, MaxNum, _DataTable);
                return _DataTable;
            });
        }

        public int GetDataTableCount(string TableName)
        {
            return Count("Select Count(*) From " + TableName);
        }

        public int GetDataTableCount(string TableName, string WhereStr)
        {
            return Count("Select Count(*) From " + TableName + " Where " + WhereStr);
        }

        public bool ModifyDataBase(string SqlCmdText)
        {
            return Execute(SqlCmdText, NoItems, NoValues, true);
        }

        public bool ModifyDataBase(string SqlCmdText, string[] Items, object[] Values)
        {
            return Execute(SqlCmdText, Items, Values, true);
        }

        // 用 SqlCmdText 的查询生成增删改语句，把 UpdateDt 的改动写回 TableName
        public bool DbUpDate(DataTable UpdateDt, string TableName, string SqlCmdText)
        {
            return Fill(SqlCmdText, NoItems, NoValues, DA =>
            {
                using (SqlCommandBuilder objCommandBuilder = new SqlCommandBuilder(DA))
                {
                    UpdateDt.TableName = TableName;
                    DA.Update(UpdateDt);
                    UpdateDt.AcceptChanges();
                    return true;
                }
            });
        }

        // insert into TableName (a,b) values (@a,@b)
        public bool InsertData(string TableName, string[] Items, object[] values)
        {
            string SqlCmdText = "insert into " + TableName + " (" + string.Join(",", Items)
                + ") values (" + string.Join(",", Items.Select(item => "@" + item)) + ")";
            return Execute(SqlCmdText, Items, values, false);
        }

        // update TableName set a=@a,b=@b Where WhereName WhereValue
        public bool ModifyData(string TableName, string WhereName, string WhereValue, string[] Items, object[] values)
        {
            string SqlCmdText = "update " + TableName + " set " + string.Join(",", Items.Select(item => item + "=@" + item))
                + " Where " + WhereName + WhereValue;
            return Execute(SqlCmdText, Items, values, false);
        }

        // 打开连接前建好命令（超时 100 秒，参数 @Items[i] = Values[i]），交给 run；用完关闭连接
        private T Run<T>(string SqlCmdText, string[] Items, object[] Values, Func<SqlCommand, T> run)
        {
            using (SqlConnection conn = new SqlConnection(SqlConnStr))
            using (SqlCommand cmd = new SqlCommand(SqlCmdText, conn))
            {
                cmd.CommandTimeout = 100;
                for (int i = 0; i < Items.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@" + Items[i], Values[i]);
                }
                return run(cmd);
            }
        }

        // 以命令为 SelectCommand 的 DataAdapter（Fill/Update 自己开关连接）
        private T Fill<T>(string SqlCmdText, string[] Items, object[] Values, Func<SqlDataAdapter, T> fill)
        {
            return Run(SqlCmdText, Items, Values, cmd =>
            {
                using (SqlDataAdapter DA = new SqlDataAdapter(cmd))
                {
                    return fill(DA);
                }
            });
        }

        private int Count(string SqlCmdText)
        {
            return Run(SqlCmdText, NoItems, NoValues, cmd =>
            {
                cmd.Connection.Open();
                return int.Parse(cmd.ExecuteScalar().ToString());
            });
        }

        // 执行语句，影响行数 > 0 为成功；useTrans 时在事务中执行，出错回滚后抛出
        private bool Execute(string SqlCmdText, string[] Items, object[] Values, bool useTrans)
        {
            return Run(SqlCmdText, Items, Values, cmd =>
            {
                cmd.Connection.Open();
                if (!useTrans)
                {
                    return cmd.ExecuteNonQuery() > 0;
                }
                SqlTransaction trans = cmd.Connection.BeginTransaction();
                cmd.Transaction = trans;
                try
                {
                    int result = cmd.ExecuteNonQuery();
                    trans.Commit();
                    return result > 0;
                }
                catch
                {
                    try
                    {
                        trans.Rollback();
                    }
                    catch
                    {
                    }
                    throw;
                }
            });
        }
    }
}
