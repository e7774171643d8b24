/*
 * Reads and writes rows of the COM_SQL table, and inserts into COM_SQL_Temp, through the
 * ExecQuery, ExecNoQuery, InputLong and Reader members inherited from Database. The name text sits
 * in NAME on an Oracle connection and in NAME1 otherwise, so every method that touches it first
 * checks the type of Connection.Instance. Each write takes two steps. The plain columns go in a
 * formatted statement whose quotes are doubled by EscapeSql, and then a second UPDATE writes the
 * name through InputLong with :a bound. On failure the methods return null or -1 and leave the
 * message in Err.
 */
using System;
using System.Collections;
using System.Data.OracleClient;
using System.Windows.Forms;
using Zalribex.NFC.Management;
using Zalribex.HISFC.Object;

namespace Zalribex.HISFC.Management.Manager
{
    /// <summary>
    /// 
    ///功能描述:SQL管理
    /// </summary>
    internal class Sql : Database
    {
        /// <summary>
        /// 查询SQL信息动态处理
        /// </summary>
        /// <returns></returns>
        public ArrayList QuerySqlInfo()
        {
            string strSql="";
            // The name column differs by provider, so the SELECT is chosen here. Position 1 is
            // then NAME or NAME1, and the reads below do not need to change.
            if (Connection.Instance.GetType() == typeof(OracleConnection))
            {
                 strSql="Select ID,NAME,MEMO,TYPE,SPELL_CODE,MODUAL,INPUT,OUTPUT,ISVALID from Com_Sql order by MODUAL,TYPE,ID ";

            }
            else
            {
                strSql = "Select ID,NAME1,MEMO,TYPE,SPELL_CODE,MODUAL,INPUT,OUTPUT,ISVALID from Com_Sql order by MODUAL,TYPE,ID ";
            }
            // A failed query gives null. A query that finds no rows gives an empty list, so
            // callers can tell the two apart.
            if(this.ExecQuery(strSql)==-1)return null;

            ArrayList al=new ArrayList();
            try
            {
                // Fields are read by position, so the column order in the SELECT must match these
                // indexes. A DBNull field becomes an empty string through ToString.
                while(this.Reader.Read())
                {
                   Zalribex.HISFC.Object.NeuSqlManagerObject sqlManagerObject    = new NeuSqlManagerObject();
                   sqlManagerObject .ID             = Reader[0].ToString ();
                   sqlManagerObject .Name           = Reader[1].ToString ();
                   sqlManagerObject .Memo           = Reader[2].ToString ();
                   sqlManagerObject .Type           = Reader[3].ToString ();
                   sqlManagerObject .SpellCode      = Reader[4].ToString ();
                   sqlManagerObject .Modual         = Reader[5].ToString ();
                   sqlManagerObject .Input          = Reader[6].ToString ();
                   sqlManagerObject .Output         = Reader[7].ToString ();
                   sqlManagerObject .IsValid        = Reader[8].ToString ();
                   
                   al.Add(sqlManagerObject);
                }
                // The inherited Reader is closed before returning, so it is not left open for the
                // next query on this object.
                this.Reader.Close();
                return al ;
            }
            catch(Exception ex)
            {
                this.Err=ex.Message;
                this.WriteErr();
                // The close is guarded because the exception may come after the reader has already
                // been closed.
                if (!this.Reader.IsClosed)
                {
                    Reader.Close();
                }
                return null ;
            }
              
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Null passes through. string.Format then renders it as an empty string, so a null
            // field is stored as ''. For example, "it's" becomes "it''s", which keeps the quoted
            // literal intact.
            if (value == null) return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 更新SQL信息
        /// </summary>
        /// <param name="SqlManagerObject"></param>
        /// <returns></returns>
        public int UpdateSqlInfo(Zalribex.HISFC.Object.NeuSqlManagerObject sqlManagerObject)
        {
            // {0} is filled from User01 and {7} from ID. The row whose id equals User01 gets its
            // ID changed to ID. For example, User01 "A1" and ID "A2" turn row A1 into A2.
            string strSql="Update COM_SQL set  ID='{7}',MEMO='{1}',TYPE='{2}',SPELL_CODE='{3}',MODUAL='{4}',INPUT='{5}',OUTPUT='{6}' where id='{0}'";
            int i=0;
            try
            {
                strSql=string.Format(strSql,EscapeSql(sqlManagerObject.User01),EscapeSql(sqlManagerObject.Memo),EscapeSql(sqlManagerObject.Type),EscapeSql(sqlManagerObject.SpellCode),EscapeSql(sqlManagerObject.Modual),EscapeSql(sqlManagerObject.Input),EscapeSql(sqlManagerObject.Output),EscapeSql(sqlManagerObject.ID));
                i=this.ExecNoQuery(strSql);
            }
            catch(Exception ex)
            {
                Err = "更新SQL语句信息出错\n"+ex.Message;
                return -1;
            }
            // If the first statement fails, the name is not written, and the method returns -1.
            if(i==-1)return -1;
            else
            {
                // The name update is keyed by the new ID, so it must run after the first statement
                // has renamed the row.
                string sql="";
                if (Connection.Instance.GetType() == typeof(OracleConnection))
                {
                     sql="Update COM_SQL set  NAME=:a where id='{0}'";
                }
                else
                {
                    sql = "Update COM_SQL set  NAME1 =:a where id='{0}'";
                }
                
                try
                {
                    sql=string.Format(sql,EscapeSql(sqlManagerObject.ID));
                    // An empty name is written as a single space instead of an empty value.
                    if(sqlManagerObject.Name!="")
                        
                        return this.InputLong(sql,sqlManagerObject.Name );
                    else
                        return this.InputLong(sql," ");
                }
                catch(Exception ex)
                {
                    Err = "更新SQL语句信息出错\n"+ex.Message;
                    return -1;
                }
            }
        }
        /// <summary>
        /// 插入SQL信息
        /// </summary>
        /// <param name="SqlManagerObject"></param>
        /// <returns></returns>
        public int InsertSqlInfo(Zalribex.HISFC.Object.NeuSqlManagerObject sqlManagerObject)
        {
            int i=0;
            // The name column is not in this list. It is filled afterwards by the UPDATE through
            // InputLong.
            string strSql=@"insert into COM_SQL(ID,MEMO,TYPE,SPELL_CODE,MODUAL,INPUT,OUTPUT) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}')";
            try
            {
                strSql=string.Format(strSql,EscapeSql(sqlManagerObject.ID),EscapeSql(sqlManagerObject.Memo),EscapeSql(sqlManagerObject.Type),EscapeSql(sqlManagerObject.SpellCode),EscapeSql(sqlManagerObject.Modual),EscapeSql(sqlManagerObject.Input),EscapeSql(sqlManagerObject.Output) );
                i=this.ExecNoQuery(strSql);
            }
            catch(Exception ex)
            {
                Err = "插入SQL语句信息出错\n"+ex.Message;
                // Unlike the name step, a failure in the insert step also shows the message in a
                // message box.
                MessageBox.Show(ex.Message);
                return -1;
            }
            // When the insert fails, the name update is skipped, because there is no row to
            // update.
            if(i==-1)return -1;
            else
            {
                string sql="";
                if (Connection.Instance.GetType() == typeof(OracleConnection))
                {
                    sql="Update COM_SQL set  NAME=:a where id='{0}'";
                }
                else
                {
                    sql = "Update COM_SQL set  NAME1 =:a where id='{0}'";
                }
  
                
                try
                {
                    // This targets the row that was just inserted, matching it by the same ID.
                    sql=string.Format(sql,EscapeSql(sqlManagerObject.ID));
                    if(sqlManagerObject.Name !="" )
                        return this.InputLong(sql,sqlManagerObject.Name);
                    else
                        return this.InputLong(sql," ");

                }
                catch(Exception ex)
                {
                    Err = "更新SQL语句信息出错\n"+ex.Message;
                    return -1;
                }
            }
        }
		  /// <summary>
        /// 插入临时SQL信息
        /// </summary>
        /// <param name="SqlManagerObject"></param>
        /// <returns></returns>
        public int InsertTempSqlInfo(Zalribex.HISFC.Object.NeuSqlManagerObject sqlManagerObject)
        {
            int i=0;
            string strSql=@"insert into COM_SQL_Temp(ID,MEMO,TYPE,SPELL_CODE,MODUAL,INPUT,OUTPUT) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}')";
            try
            {
                strSql=string.Format(strSql,EscapeSql(sqlManagerObject.ID),EscapeSql(sqlManagerObject.Memo),EscapeSql(sqlManagerObject.Type),EscapeSql(sqlManagerObject.SpellCode),EscapeSql(sqlManagerObject.Modual),EscapeSql(sqlManagerObject.Input),EscapeSql(sqlManagerObject.Output) );
                i=this.ExecNoQuery(strSql);
            }
            catch(Exception ex)
            {
                Err = "插入SQL语句信息出错\n"+ex.Message;
                MessageBox.Show(ex.Message);
                return -1;
            }
            if(i==-1)return -1;
            else
            {
                // The same two-step write as InsertSqlInfo, but against COM_SQL_Temp: a failed
                // insert ends it. The text column is chosen by the connection type in the same way.
                string sql="";
                if (Connection.Instance.GetType() == typeof(OracleConnection))
                {
                    sql="Update COM_SQL_Temp set  NAME=:a where id='{0}'";
                }
                else
                {
                    sql = "Update COM_SQL_Temp set  NAME1 =:a where id='{0}'";
                }
  
                
                try
                {
                    sql=string.Format(sql,EscapeSql(sqlManagerObject.ID));
                    // As in InsertSqlInfo, an empty name is stored as a single space.
                    if(sqlManagerObject.Name !="" )
                        return this.InputLong(sql,sqlManagerObject.Name);
                    else
                        return this.InputLong(sql," ");

                }
                catch(Exception ex)
                {
                    Err = "更新SQL语句信息出错\n"+ex.Message;
                    return -1;
                }
            }
        }
        /// <summary>
        /// 删除SQL的信息；
        /// </summary>
        /// <param name="SqlManagerObject"></param>
        /// <returns></returns>
        public int deleteSqlInfo(Zalribex.HISFC.Object.NeuSqlManagerObject sqlManagerObject)
        {
            // Only COM_SQL is affected. Rows in COM_SQL_Temp with the same ID stay.
            string strSql="delete from COM_SQL where ID='{0}'";
            try
            {
                strSql=string.Format(strSql,EscapeSql(sqlManagerObject.ID) );
                // The result of ExecNoQuery is returned as is, so -1 marks a failure. A formatting
                // exception also yields -1, with the message in Err.
                return this.ExecNoQuery(strSql);
            }
            catch(Exception ex)
            {
                Err = "删除SQL语句信息出错\n"+ex.Message;
                return -1;
            }

        }
    }
}
