/*
 * Maps one row of the SQLite table PrizeKeyAndPriority (columns NID, KeyIndex, Priority) onto the
 * object's fields, and can write them back, read through all rows or empty the table. Save fills a
 * DataSet through a data adapter, edits or adds a row, then lets the adapter issue the INSERT or
 * UPDATE. Reading shares the reader field dr across calls: call GetAllPrizeKeyAndPriority first,
 * then Read repeatedly until it returns false, then CloseDataReader. All commands go through
 * App.ConnectionProject.
 */
using System;
using System.Linq;
using System.Text;

using System.Data.SQLite;
namespace EggLottery 
{
  class clsPrizeKeyAndPriority  
 { 
 
   private  bool newRecord;
 public bool NewRecord   
	{
	  get { return newRecord; }
	  set { newRecord = value; }
	}
   private  int prizeID;
 public int PrizeID   
	{
	  get { return prizeID; }
	  set { prizeID = value; }
	}
   private  int prizeKeyIndex;
 public int PrizeKeyIndex   
	{
	  get { return prizeKeyIndex; }
	  set { prizeKeyIndex = value; }
	}
   private  object prizePriority;
 public  string PrizePriority   
	{
	  // The cast holds because prizePriority is only ever assigned strings, from this setter or
	  // from the reader.
	  get { return (string)prizePriority; }
	  set { prizePriority =  value; }
	}

    private SQLiteDataReader dr;
  
		  public bool Save()
		  		  {
        string mySQL=""; 

			     // A new record loads the whole table just to get its schema, while an existing
			     // record loads only its row, which must already exist because Rows[0] is used
			     // below.
			     if (newRecord)
				 { 
                     mySQL += "SELECT * FROM PrizeKeyAndPriority" ;
				 }
				 else
				 { 
 mySQL = "SELECT * FROM PrizeKeyAndPriority WHERE NID = " + prizeID.ToString();
 }

				 SQLiteCommand myCommand = new SQLiteCommand(App.ConnectionProject);
                 myCommand.CommandText = mySQL;
                 SQLiteDataAdapter mfDataAdapter = new SQLiteDataAdapter(myCommand);
				 mfDataAdapter.InsertCommand = new System.Data.SQLite.SQLiteCommand("INSERT INTO PrizeKeyAndPriority(NID, KeyIndex, Priority) VALUES (@NID, @KeyIndex, @Priority)", App.ConnectionProject);
				// The last argument maps each parameter to the DataRow column of the same name, so
				// the adapter takes values from the edited row.
				mfDataAdapter.InsertCommand.Parameters.Add("NID", System.Data.DbType.Int32, 4, "NID");
				mfDataAdapter.InsertCommand.Parameters.Add("KeyIndex", System.Data.DbType.Int32, 4, "KeyIndex");
				mfDataAdapter.InsertCommand.Parameters.Add("Priority", System.Data.DbType.String, 500, "Priority");
				mfDataAdapter.UpdateCommand = new System.Data.SQLite.SQLiteCommand("update PrizeKeyAndPriority Set NID= @NID, KeyIndex= @KeyIndex, Priority= @Priority WHERE NID = @NID", App.ConnectionProject);
				mfDataAdapter.UpdateCommand.Parameters.Add("NID", System.Data.DbType.Int32, 4, "NID");
				mfDataAdapter.UpdateCommand.Parameters.Add("KeyIndex", System.Data.DbType.Int32, 4, "KeyIndex");
				mfDataAdapter.UpdateCommand.Parameters.Add("Priority", System.Data.DbType.String, 500, "Priority");

                 System.Data.DataSet DS = new System.Data.DataSet("Tables");
                 mfDataAdapter.Fill(DS);
             
				 System.Data.DataTable ParamsTable = DS.Tables[0];
				 System.Data.DataRow dr;
               
				 if (newRecord)
				 {
				 dr = ParamsTable.NewRow();
				 ParamsTable.Rows.Add(dr);
				 // NID is set only on added rows; an existing row already carries its NID from the
				 // select.
				 dr["NID"] = prizeID;
				 }
				 else
				 {
                 dr = ParamsTable.Rows[0];
				 }
				 dr["KeyIndex"] = prizeKeyIndex;
				 dr["Priority"] = prizePriority;
				 // The adapter runs InsertCommand for the added row or UpdateCommand for the
				 // modified one, based on each row's state.
				 mfDataAdapter.Update(DS);
 
                 return true; 
          }
  
	   
		  public void GetAllPrizeKeyAndPriority()
		  {
		       string mySQL="";
                SQLiteCommand myCommand;

			     mySQL = "SELECT NID, KeyIndex, Priority FROM PrizeKeyAndPriority ORDER BY NID";
		     
				 myCommand = new SQLiteCommand(App.ConnectionProject);
				 myCommand.CommandText = mySQL;
				 // The reader stays open in the field so that Read can step through it row by row.
				 dr = myCommand.ExecuteReader();
   
		  }
		   
		  
		  public bool Read()
		  {
		      bool myResult=false;
			  int num;

			      // Once no rows are left this returns false and leaves the fields holding the
			      // last row read.
			      if (dr.Read())
                    {
						   num = dr.GetOrdinal("NID");
						   prizeID = dr.GetInt32(num);
						   num = dr.GetOrdinal("KeyIndex");
						   prizeKeyIndex = dr.GetInt32(num);
						   num = dr.GetOrdinal("Priority");
						   prizePriority = dr.GetString(num);
					 
						 myResult=true;
                    }

			  return myResult;
		  }
   
		  public void CloseDataReader()
		  {  
		      // Closing happens only when the reader is still open, so a second call does nothing.
		      if (!dr.IsClosed)
                {

                   dr.Close();
				  
                } 
		  }
   
		  public int DeleteAll()
		  { 
		    string deleteCommand;
			
			   deleteCommand = "Delete from PrizeKeyAndPriority ";
              SQLiteCommand myCommand = new SQLiteCommand(App.ConnectionProject);
		      myCommand.CommandText=deleteCommand;

              // Returns the number of rows deleted, for example 0 on an empty table.
              return myCommand.ExecuteNonQuery();
		  }
 
	public  clsPrizeKeyAndPriority() 
	{
                 // Starting with an empty string means the getter and Save never meet an unset
                 // value from a fresh object.
                 this.PrizePriority ="";
	}
 
	 
 }
}
