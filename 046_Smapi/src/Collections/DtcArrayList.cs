namespace Smapi.Collections
{
  #region CSharpDoc

  /// <summary>
  /// This is a list class for holding the DTCs.
  /// </summary>
  #endregion

	[System.Reflection.DefaultMember("Item")]
	public class DtcArrayList : System.Collections.Generic.List<Smapi.Types.ICDtc>
	{
		///<summary>
		/// Copy constructor of the DtcArrayList list
		///</summary>

		public DtcArrayList(DtcArrayList dtcList)
		{
			if (null != dtcList)
			{
				// Unlike the ECU lists, this copy does not presize the capacity.
				AddRange(dtcList);
			}
			else
			{
				throw new System.NullReferenceException("The list can't be null");
			}
		}

		///<summary>
		///Constructor that initializes the Capacity of the list's internal array to the specified capacity.
		///</summary>

		public DtcArrayList(int capacity) : base (capacity)
		{
		}

		///<summary>
		///Constructor with default capacity
		///</summary>

		public DtcArrayList() : base(16)
		{
		}
    #region CSharpDoc
    /// <summary>
    /// Copies the ICDtc array to this list.
    /// </summary>
		/// <param name="dtcs">The source arraybuffer.</param>
		/// <param name="startIndex">The starting index.</param>
    #endregion

		public void Copy(Smapi.Types.ICDtc[] dtcs, int startIndex)
		{
			Clear();

			// Starting to copy from array begin with optional offset
			for (int i = startIndex; i < dtcs.Length; i++)
			{
				Add(dtcs[i]);
			}
		}

    #region CSharpDoc
    /// <summary>
    /// This method is used to retrieve access for the updating operations.
    /// </summary>
    /// <returns>
    /// System.Object
    /// </returns>
    #endregion

    public object SyncRoot
    {
      get
      {
        // This is the lock object of the non-generic ICollection view.
        return ((System.Collections.ICollection)this).SyncRoot;
      }
	  }
    #region CSharpDoc
    /// <summary>
    /// Overrided ToString.
    /// </summary>
    /// <returns>
    /// System.String
    /// </returns>
    #endregion
	
	  public override System.String ToString()
    {
      System.Text.StringBuilder dtcStringBuilder;
 
      dtcStringBuilder = new System.Text.StringBuilder();

      try
      {
        if (Count == 0)
        {
          // AppendFormat with no arguments is used, so braces added to this text would be read as
          // format items.
          dtcStringBuilder.AppendFormat("No diagnostic trouble codes existed.");
        }
        else
        {
          dtcStringBuilder.AppendFormat("Number of trouble codes     : {0}\r\n", Count);
  				
          // At most 20 codes are printed. With 25 codes the output is the count line, 20 code
          // lines and one ellipsis line.
          for (int dtcCount = 0; (dtcCount < Count) && (dtcCount < 20); dtcCount++)
          {
            Smapi.Types.ICDtc tempDtc = this[dtcCount];
            dtcStringBuilder.AppendFormat("\r\n{0}", tempDtc.ToString());
          }

          if (Count > 20)
          {
            dtcStringBuilder.AppendFormat("\r\n............");
          }
        }
      }
      catch (Smapi.Errors.HResultException)
      {
        dtcStringBuilder.AppendFormat("Error");
      }
      return dtcStringBuilder.ToString();
    }
	}

}
