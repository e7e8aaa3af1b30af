/*
 * Wraps one ADO.NET connection, whose provider is chosen by the generic type arguments, and runs
 * raw SQL text on it. Connect must be called before any command. Every command method attaches the
 * current transaction when there is one, so statements issued between Transaction and Commit or
 * Rollback run inside it. The _transaction field is the state they share: Transaction sets it, and
 * Commit or Rollback clears it. OpenCursor loads query results fully into memory before returning
 * them.
 */
using System.Data;
using System.Threading;

namespace ZalraRia.Database
{
    /// <remarks>
    /// ここには実装しておきたい処理を集めます。
    /// </remarks>
    public class DatabaseUtil<
        TConnection, TCommand, TDataReader, TTransaction> where TConnection
        : class, IDbConnection, new()where TCommand
        : class, IDbCommand, new()where TDataReader
        : class, IDataReader where TTransaction : class, IDbTransaction
    {
        #region DB入出力
        /// <summary>
        /// Null until Connect runs, so DisConnect, the command methods and Transaction all need
        /// Connect to have been called first.
        /// </summary>
        private TConnection _dbConnection;
        /// <summary>
        /// Non-null only between Transaction and a successful Commit or Rollback; the command
        /// methods read it to decide whether to enlist.
        /// </summary>
        private TTransaction _transaction;

        public DatabaseUtil() : base()
        {
            _transaction = null;
        }
        #endregion

        #region DB処理

        /// <summary>
        /// 接続されているかどうか
        /// </summary>
        public bool IsConnect
        {
            get { return _dbConnection != null && _dbConnection.State == ConnectionState.Open; }
        }

        /// <summary>
        /// データベースへ接続します。
        /// </summary>
        /// <param name="sConnection">接続文字列</param>
        public virtual void Connect(string sConnection)
        {
            // Each call builds a fresh connection object and replaces the field with it.
            _dbConnection = new TConnection();
            _dbConnection.ConnectionString = sConnection;
            _dbConnection.Open();
        }

        /// <summary>
        /// データベースから切り離します。
        /// </summary>
        public void DisConnect()
        {
            // The object is kept after closing, so IsConnect reports false and Connect can build a
            // new one.
            _dbConnection.Close();
        }

        /// <summary>
        /// SQL文を処理し、カーソルを返します。
        /// </summary>
        public TDataReader OpenCursor(string sSql)
        {
            using (TCommand cmd = new TCommand())
            {
                cmd.Connection = _dbConnection;
                cmd.CommandText = sSql;
                if (_transaction != null)
                {
                    cmd.Transaction = _transaction;
                }
                // 行をすべて読み込んでから返すので、読み出し中でも同じ接続で次のコマンドを実行できる
                DataSet dataSet = new DataSet();
                // With constraints off, Load does not throw when rows break the keys or null rules
                // that it infers from the reader's schema.
                dataSet.EnforceConstraints = false;
                DataTable table = dataSet.Tables.Add();
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    table.Load(reader);
                }
                // The DataTableReader is cast through object, so TDataReader must be a type it
                // converts to, such as DataTableReader or DbDataReader; any other type throws
                // InvalidCastException here.
                return (TDataReader)(object)table.CreateDataReader();
            }

        }


        /// <summary>
        /// SQL文を処理します。
        /// </summary>
        /// <param name="sSql">SQL文</param>
        /// <returns>影響を受けた行数</returns>
        public int ExecuteSql(string sSql)
        {
            using (TCommand cmd = new TCommand())
            {
                cmd.Connection = _dbConnection;
                cmd.CommandText = sSql;
                if (_transaction!= null)
                {
                    cmd.Transaction = _transaction;
                }
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 値をパラメータ（@p0, @p1, ...）で渡してSQL文を処理します。
        /// </summary>
        /// <param name="sSql">SQL文</param>
        /// <param name="values">パラメータの値</param>
        /// <returns>影響を受けた行数</returns>
        public int ExecuteSql(string sSql, params object[] values)
        {
            using (TCommand cmd = new TCommand())
            {
                cmd.Connection = _dbConnection;
                cmd.CommandText = sSql;
                if (_transaction != null)
                {
                    cmd.Transaction = _transaction;
                }
                // Each value is bound by position. For example, values (5, null) give parameter
                // "p0" = 5 and "p1" = DBNull.Value, and the SQL text refers to them by those
                // positions.
                for (int i = 0; i < values.Length; i++)
                {
                    IDbDataParameter param = cmd.CreateParameter();
                    param.ParameterName = "p" + i;
                    param.Value = values[i] ?? System.DBNull.Value;
                    cmd.Parameters.Add(param);
                }
                return cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region トランザクション処理

        /// <summary>
        /// トランザクションを開始します。（行ロックになっているので排他制御が必要ないものは処理速度がでません。）
        /// </summary>

        public void Transaction()
        {
            // Polls every 10 ms until Commit or Rollback on another thread clears the field. On
            // the thread that still holds an open transaction, that transaction must be ended
            // first.
            while (_transaction != null)
            {
                Thread.Sleep(10);
            }
            _transaction = (TTransaction)(object)_dbConnection.BeginTransaction();
        }

        /// <summary>
        /// 更新が確定します。
        /// </summary>
        public void Commit()
        {
            // The field is cleared only after Commit returns; if Commit throws, the field still
            // holds the transaction.
            _transaction.Commit();
            _transaction = null;
        }

        /// <summary>
        /// 更新を破棄します。
        /// </summary>
        public void Rollback()
        {
            // As with Commit, the field is cleared only when Rollback itself does not throw.
            _transaction.Rollback();
            _transaction = null;
        }
        #endregion
    }
}
