namespace Smapi.Collections
{
	/// <summary>
	/// List of Smapi default ECUs (ICDefaultEcu)
	/// </summary>
  #region CSharpDoc

  /// <summary>
  /// List of Smapi default ECUs (<see cref="T:Smapi.ICDefaultEcu"/>).
  /// </summary>
  #endregion
  
	[System.Reflection.DefaultMember("Item")]
	public class DefaultEcuList : System.Collections.Generic.List<Smapi.ICDefaultEcu>
	{
		///<summary>
		/// Copy constructor of the DefaultEcuList list
		///</summary>
    #region CSharpDoc

    /// <summary>
    /// This constructor creates a new instance of the <see cref="DefaultEcuList"/>.
    /// The new instance is a copy of another list given as parameter.
    /// </summary>
    /// <param name="defaultEcuList">
    /// A DefaultEcuList object.
    /// </param>
    /// <exception cref="System.NullReferenceException">
    /// Thrown when the given parameter is null.
    /// </exception>
    #endregion

		public DefaultEcuList(DefaultEcuList defaultEcuList)
		{
			// A null source throws NullReferenceException, as the documented contract states,
			// rather than ArgumentNullException.
			if (null != defaultEcuList)
			{
				// Presizing to the source count lets AddRange fill without regrowing the array. An
				// empty source gives capacity zero.
				Capacity = defaultEcuList.Count;
				AddRange(defaultEcuList);
			}
			else
			{
				throw new System.NullReferenceException("The ECU list can't be null");
			}
		}

		///<summary>
		///Constructor that initializes the Capacity of the list's internal array to the specified capacity.
		///</summary>
    #region CSharpDoc

    /// <summary>
    /// Constructor of the <see cref="DefaultEcuList"/> that initializes
    /// the capacity of the list's internal array to the specified capacity.
    /// </summary>
    /// <param name="capacity">
    /// Initial capacity.
    /// </param>
    #endregion

		public DefaultEcuList(int capacity) : base (capacity)
		{
		}

		///<summary>
		///Constructor with default capacity
		///</summary>
    #region CSharpDoc

    /// <summary>
    /// Constructor of the <see cref="DefaultEcuList"/> with default capacity.
    /// </summary>
    #endregion

		public DefaultEcuList() : base(16)
		{
		}


	#region CSharpDoc

	/// <summary>
	/// Reimplemented GetAllEcusWithAddress method.
	/// </summary>
	/// <returns>
	/// A DefaultEcuList that contains only the ECUs               
	/// with the specified address.
	/// </returns>
	/// <param name="ecuSystem">
	/// The ECU system interface ID.
	/// </param>
  #endregion

		public DefaultEcuList GetAllEcusWithAddress(Smapi.Ecus.EcuSystem ecuSystem)
		{
			Smapi.ICDefaultEcu defaultEcu;
			System.Collections.Generic.List<Smapi.ICDefaultEcu>.Enumerator enumerator;
			DefaultEcuList ecuList;
			byte address;

			// This uses the struct enumerator. Adding to or removing from this list during the
			// walk makes MoveNext throw InvalidOperationException.
			enumerator = GetEnumerator();
			ecuList = new DefaultEcuList();

			// An empty list skips the cast and returns a new empty list, never null.
			if (enumerator.MoveNext())
			{
				// The enum is narrowed to a byte once, so only its low eight bits are compared
				// with EcuAddress.
				address = (byte)ecuSystem;

				do 
				{
					defaultEcu = enumerator.Current;

					// Entries are not null-checked here, so a null element throws
					// NullReferenceException.
					if (defaultEcu.EcuInfo.EcuAddress == address)
					{
						// Matches are the same objects, not copies, and keep the source order.
						ecuList.Add(defaultEcu);
					}

				}	
				while (enumerator.MoveNext());

			}
			return ecuList;
		}

    #region CSharpDoc
    /// <summary>
    /// Return the count of default ECUs in this list.
    /// </summary>
    /// <returns>
    /// System.Int32
    /// </returns>
    #endregion

		public int NumberOfDefaultEcus
		{
			get
			{
				// Only entries whose BaseType equals the DefaultEcu base type are counted. Other
				// base types in the list are skipped.
				int count = 0;
        System.Collections.Generic.List<Smapi.ICDefaultEcu>.Enumerator enumerator = GetEnumerator();

        if (enumerator.MoveNext())
        {
          do 
          {
            // This is the same filter as AllDefaultEcus, so this count equals
            // AllDefaultEcus.Count.
            if (enumerator.Current.EcuInfo.BaseType == (byte)Smapi.Ecus.EcuBaseType.DefaultEcu)
            {
              count++;
            }
          }	
          while (enumerator.MoveNext());
        }
				return count;
			}
		}

    #region CSharpDoc

    /// <summary>
    /// This property is used to access the list which
    /// contains only the default ECUs.
    /// </summary>
    #endregion

		
    public DefaultEcuList AllDefaultEcus
		{
      get
      {
        Smapi.ICDefaultEcu defaultEcu;
        System.Collections.Generic.List<Smapi.ICDefaultEcu>.Enumerator enumerator;
        DefaultEcuList defaultEcuList;

        enumerator = GetEnumerator();
        // Each get builds a new list, so adding to or removing from it leaves this list unchanged.
        defaultEcuList = new DefaultEcuList();

        if (enumerator.MoveNext())
        {
          do 
          {
            defaultEcu = enumerator.Current;

            if (defaultEcu.EcuInfo.BaseType == (byte)Smapi.Ecus.EcuBaseType.DefaultEcu)
            {
              defaultEcuList.Add(defaultEcu);
            }
          }	
          while (enumerator.MoveNext());
        }
        return defaultEcuList;
      }
		}
    #region CSharpDoc
    /// <summary>
    /// Copies the ICDefaultEcu array to this list.
    /// </summary>
		/// <param name="defaultEcus">The source arraybuffer.</param>
		/// <param name="startIndex">The starting index.</param>
    #endregion

		public void Copy(Smapi.ICDefaultEcu[] defaultEcus, int startIndex)
		{
			// Existing contents are discarded first, even when nothing is added afterwards.
			Clear();

			// Starting to copy from array begin with optional offset
			for (int i = startIndex; i < defaultEcus.Length; i++)
			{
				// Items are copied from startIndex to the end. For a 5-item array and startIndex 2
				// the list holds items 2, 3 and 4. A null array throws, and a startIndex at or
				// past Length leaves the list empty.
				Add(defaultEcus[i]);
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
        // This is the lock object of the non-generic ICollection view, so locking on either view
        // uses one monitor.
        return ((System.Collections.ICollection)this).SyncRoot;
      }
    }
	}
}
