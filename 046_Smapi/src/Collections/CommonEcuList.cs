namespace Smapi.Collections
{
  #region CSharpDoc

  /// <summary>
  /// List of Smapi common ECUs (ICCommonEcu).
  /// </summary>
  #endregion

	[System.Reflection.DefaultMember("Item")]
	public class CommonEcuList : System.Collections.Generic.List<Smapi.ICCommonEcu>
	{
		///<summary>
		/// Copy constructor of the CommonEcuList list
		///</summary>
    #region CSharpDoc

    /// <summary>
    /// List of Smapi common ECUs (ICCommonEcu).
    /// </summary>
    /// <exception cref="System.NullReferenceException">
    /// Thrown when the copy constructor's parameter is null.
    /// </exception>
    #endregion

		public CommonEcuList(CommonEcuList commonEcuList)
		{
			// A null source throws NullReferenceException, matching the documented contract.
			if (null != commonEcuList)
			{
				// Presizing to the source count avoids regrowth during AddRange.
				Capacity = commonEcuList.Count;
				AddRange(commonEcuList);
			}
			else
			{
				throw new System.NullReferenceException("The list can't be null.");
			}
		}

		///<summary>
		///Constructor that initializes the Capacity of the list's internal array to the specified capacity.
		///</summary>
    #region CSharpDoc

    /// <summary>
    /// Constructor of the <see cref="CommonEcuList"/> that initializes
    /// the capacity of the list's internal array to the specified capacity.
    /// </summary>
    /// <param name="capacity">
    /// Initial capacity.
    /// </param>
    #endregion

		public CommonEcuList(int capacity) : base (capacity)
		{
		}

		///<summary>
		///Constructor with default capacity
		///</summary>
    #region CSharpDoc

    /// <summary>
    /// Constructor of the <see cref="CommonEcuList"/> with default capacity.
    /// </summary>
    #endregion

		public CommonEcuList() : base(16)
		{
		}


    #region CSharpDoc
    /// <summary>
    /// Copies the ICCommonEcu array to this list
    /// </summary>
		/// <param name="commonEcus">The source arraybuffer</param>
		/// <param name="startIndex">The starting index</param>
    #endregion

    public void Copy(Smapi.ICCommonEcu[] commonEcus, int startIndex)
    {
      int commonEcuSize;

      // A null array is treated as empty, so Copy(null, n) just clears the list.
      if (commonEcus != null)
      {
        commonEcuSize = commonEcus.Length;
      }
      else
      {
        commonEcuSize = 0;
      }

      Clear();

      // Capacity is set to the full array length, even when startIndex skips items. For 10 items
      // from index 8 the capacity is 10 and the count is 2.
      Capacity = commonEcuSize;

      // Starting to copy from array begin with optional offset
      for (int i = startIndex; i < commonEcuSize; i++)
      {
        // A negative startIndex throws IndexOutOfRangeException on the array access.
        Add(commonEcus[i]);
      }
    }

    #region CSharpDoc

	  /// <summary>
	  /// Reimplemented GetAllEcusWithAddress method.
	  /// </summary>
	  /// <returns>
    /// A CommonEcuList that contains only the ECUs               
    /// with the specified address.
	  /// </returns>
	  /// <param name="ecuSystem">
	  /// The ECU system interface ID.
	  /// </param>
    #endregion

    public CommonEcuList GetAllEcusWithAddress(Smapi.Ecus.EcuSystem ecuSystem)
		{
			Smapi.ICCommonEcu commonEcu;
			System.Collections.Generic.List<Smapi.ICCommonEcu>.Enumerator enumerator;
			CommonEcuList ecuList;

			enumerator = GetEnumerator();
			ecuList = new CommonEcuList();

      if (enumerator.MoveNext())
      {
        do
        {
          commonEcu = enumerator.Current;

          // Null entries are skipped here rather than throwing.
          if (commonEcu != null)
          {
            // Only the low byte of the enum value is compared with EcuAddress.
            if (commonEcu.EcuInfo.EcuAddress == (byte)ecuSystem)
            {
              ecuList.Add(commonEcu);
            }
          }
        }
        while (enumerator.MoveNext());
      }

			return ecuList;
		}

    #region CSharpDoc

    /// <summary>
    /// Method that detaches this CommonEcuList's children 
    /// as DefaultEcus.
    /// </summary>
    /// <returns>
    /// A DefaultEcuList that contains all the default ecus
    /// that were detached.
    /// </returns>
    #endregion

		public DefaultEcuList Detach()
		{
			Smapi.ICDefaultEcu defaultEcu;
			System.Collections.Generic.List<Smapi.ICCommonEcu>.Enumerator enumerator;
			DefaultEcuList defaultEcuList;

			// The walk runs over a snapshot copy, so the Remove calls below do not invalidate the
			// enumerator.
			enumerator = new System.Collections.Generic.List<Smapi.ICCommonEcu>(this).GetEnumerator();
			// The result is presized to the current count, the most items that can move.
			defaultEcuList = new DefaultEcuList(Count);

			if(enumerator.MoveNext())
			{
				do 
				{
					defaultEcu = enumerator.Current;

					// Null entries are neither moved nor removed, so they stay in this list.
					if (defaultEcu != null)
					{
						defaultEcuList.Add(defaultEcu);

						// Remove takes the first equal occurrence, so duplicates are removed one
						// per visit, in order.
						Remove(enumerator.Current);
					}
				}	
				while (enumerator.MoveNext());	
			
			}
			return defaultEcuList;
		}

    #region CSharpDoc

    /// <summary>
    /// Accessor method which returns a generic list (List&lt;T&gt;) of
    /// the default ECUs that are contained in this common list.
    /// </summary>
    #endregion

		public System.Collections.Generic.List<Smapi.ICDefaultEcu> DefaultECU
		{
			get 
			{ 
				// Default is an identity reference conversion, so the result holds the same
				// objects in a new list.
				return this.ConvertAll<ICDefaultEcu>(Default);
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
        // This is the lock object shared with the ICollection view.
        return ((System.Collections.ICollection)this).SyncRoot;
      }
    }

		private Smapi.ICDefaultEcu Default(Smapi.ICCommonEcu pCommon)
		{
			// The implicit conversion needs no cast, so each element passes through unchanged.
			return pCommon; 
		}
	}
}
