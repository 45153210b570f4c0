/*
 * Keeps one shared, reference-counted factory that holds a locked list of ManagedEcu wrappers
 * around native ECU pointers and builds managed ECU objects from them. Callers get it through
 * Instance, which raises a static count, and each Dispose or finalization calls Release, which
 * lowers it; at zero or below the list is cleared and each non-null wrapper disposed. AddEcu,
 * ClearEcu and ClearEcuList change the list under the static lock, while GetEcuList and
 * GetCommonEcuList walk it to build result lists, skipping ECUs whose data is missing. Two fixed
 * tables map class names and system names to short ids.
 */
namespace Smapi {
	using System.Diagnostics;			
	using System;
	using System.Collections.Generic;
using Smapi.Errors;
using Smapi.Utils;

internal partial class CEcuFactory : IDisposable {

	/// <summary>
	/// The collections must exist before InitInstance runs, since it adds to both maps.
	/// </summary>
	protected CEcuFactory()
	{
		mp_critSec = new CriticalLock();
		_ecuClassIdMap = new Dictionary<string, short>();
		_ecuSystemIdMap = new Dictionary<string, short>();
		_ecuList = new List<ManagedEcu>();
		
		InitInstance();
	}

	/// <summary>
	/// Reached from Dispose(true); its single Release call lowers the shared count once for this
	/// holder.
	/// </summary>
	void DisposeManaged()
	{
		string s = GetType().Name + "::Dispose.";
	    
	    SmapiTracer.TraceOut(TraceLevel.Verbose, s);
		
	    Release();
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Reached from the finalizer through Dispose(false); it also calls Release, so finalization
	/// lowers the count just as an explicit Dispose does.
	/// </summary>
	void FinalizeUnmanaged()
	{
		string s = GetType().Name + "::Finalize.";
	    
		SmapiTracer.TraceOut(TraceLevel.Verbose, s);
		
		Release();
	}

	protected void Release()
	{
		// The count is static, so it is shared by every holder that Instance returned.
		_referenceCount--;

		string s = GetType().Name + "::Release. Ref count: " + _referenceCount.ToString();

		SmapiTracer.TraceOut(TraceLevel.Info, s);
		
		// Only the last release clears and disposes the list; for example two Instance calls give
		// 2, the first Release gives 1 and clears nothing, the second gives 0 and clears. The
		// static instance is kept, so a later Instance call gets the same object with an empty
		// list.
		if (_referenceCount <= 0)
		{
			ClearEcuList(true);
			_referenceCount = 0;
		}
    }

    /// <summary>
    /// Runs LoadEcuList on the native list, then returns GetEcuList's result, so its empty-list
    /// handling applies here too.
    /// </summary>
    unsafe public Collections.DefaultEcuList CreateEcuList(std.cp* list)
    {
    	LoadEcuList(list);
    	return GetEcuList();
    }
    
    unsafe public Collections.CommonEcuList CreateCommonEcuList(std.cp* list)
    {
    	LoadEcuList(list);
    	return GetCommonEcuList();
    }
    
    /// <summary>
    /// Builds a new managed ECU for each wrapper through CreateEcu; the wrappers themselves stay in
    /// _ecuList.
    /// </summary>
    unsafe public Collections.DefaultEcuList GetEcuList()
    {
	    SimpleExceptionThrower thrower = new SimpleExceptionThrower();
	    Collections.DefaultEcuList resultList = new Collections.DefaultEcuList();
	    
	    foreach(ManagedEcu tempEcu in _ecuList) 
	    {
	        try
	        {
				resultList.Add(CreateEcu(tempEcu));
	        }
	        catch(MissingDataException m)
	        {
	            // A missing-data failure is logged and only that ECU is left out, so the remaining
	            // ECUs are still built.
	            object str = m.Message;
	            string s = System.Reflection.MethodBase.GetCurrentMethod().Name + ": {0}";

	 	    	SmapiTracer.TraceOut(TraceLevel.Error, s, str);          
	        }
	        catch(NoException n)
	        {
	            // Only SN_MISSING is tolerated; any other NoException is rethrown with its stack
	            // kept, ending the whole call.
	            if(n.HResult == ScommHResult.SN_MISSING)
	            {
	                object str = n.Message;
	                string s = System.Reflection.MethodBase.GetCurrentMethod().Name + ": {0}";

	 	    	    SmapiTracer.TraceOut(TraceLevel.Error, s, str);          
	            }
	            else
	            {
	                throw;
	            }
	        }

	    }
	    // Empty both when _ecuList is empty and when every ECU was skipped; the thrower gets a
	    // message, the Application group and the Retry action before op_Assign(2).
	    if(resultList.Count == 0)
	    {
	        thrower.Message = "No ECU:s available, try ReadAllECUs.";
	        thrower.ErrorGroup = ErrorGroup.Application;
	        thrower.ErrorAction = ErrorAction.Retry;
	        thrower.op_Assign(2);
	    }
	    return resultList;
    }
    
    /// <summary>
    /// Same walk as GetEcuList, except that results not implementing ICCommonEcu are dropped
    /// without logging by the as cast.
    /// </summary>
    unsafe public Collections.CommonEcuList GetCommonEcuList()
    {
	    SimpleExceptionThrower thrower = new SimpleExceptionThrower();
	    Collections.CommonEcuList resultList = new Collections.CommonEcuList();
	    
	    foreach(ManagedEcu tempEcu in _ecuList) 
	    {
	        try
	        {
	        	ICCommonEcu cmnEcu = CreateEcu(tempEcu) as ICCommonEcu;
	        	if (cmnEcu != null)
	        	{
					resultList.Add(cmnEcu);
				}
	        }
	        catch(MissingDataException m)
	        {
	            object str = m.Message;
	            string s = System.Reflection.MethodBase.GetCurrentMethod().Name + ": {0}";

	 	    	SmapiTracer.TraceOut(TraceLevel.Error, s, str);          
	        }
	        catch(NoException n)
	        {
	            if(n.HResult == ScommHResult.SN_MISSING)
	            {
	                object str = n.Message;
	                string s = System.Reflection.MethodBase.GetCurrentMethod().Name + ": {0}";

	 	    	    SmapiTracer.TraceOut(TraceLevel.Error, s, str);          
	            }
	            else
	            {
	                throw;
	            }
	        }

	    }
	    // The check runs after filtering, so a list holding only non-common ECUs also takes this
	    // path.
	    if(resultList.Count == 0)
	    {
	        thrower.Message = "No ECU:s available, try ReadAllECUs.";
	        thrower.ErrorGroup = ErrorGroup.Application;
	        thrower.ErrorAction = ErrorAction.Retry;
	        thrower.op_Assign(2);
	    }
	    return resultList;
    }

    /// <summary>
    /// With dispose false the wrappers are only removed from the list, not disposed; null entries
    /// are skipped when disposing.
    /// </summary>
    unsafe public void ClearEcuList(bool dispose)
    {
    	try
    	{
    		mp_critSec.@lock();
    		if (dispose)
    		{
    			foreach(ManagedEcu e in _ecuList)
    			{
    				if (e != null)
    				{
						((IDisposable)e).Dispose();
    				}
    			}
    		}
    		_ecuList.Clear();
		}
		finally
		{
			mp_critSec.unlock();
		}
    }
    unsafe public void ClearEcu(ICS_DefaultECU *ecu, bool dispose)
    {
    	try
    	{
    		mp_critSec.@lock();

	 	    // Matches are gathered first because removing from _ecuList inside its own foreach
	 	    // would throw InvalidOperationException.
	 	    Stack<ManagedEcu> deletedContainer = new Stack<ManagedEcu>();
 	    	
    		foreach(ManagedEcu tempEcu in _ecuList)
    		{
    			// Compares raw addresses, so every wrapper of the same pointer is removed, not
    			// just the first.
    			if(tempEcu != null && tempEcu.op_Equality(ecu))
    			{
    				deletedContainer.Push(tempEcu);
    			}
    		}
			foreach(ManagedEcu e in deletedContainer)
			{
    			_ecuList.Remove(e);
    			if (dispose)
    			{
					((IDisposable)e).Dispose();
    			}
    		}
    		deletedContainer.Clear();
	    }
		finally
		{
			mp_critSec.unlock();
		}
    }
    
    /// <summary>
    /// Lookup is case-sensitive; an unknown name keeps -1, which the byte cast turns into 255 in
    /// the default unchecked context. For example "ACC" gives 25 and "XYZ" gives 255.
    /// </summary>
    public byte GetAddress(string systemName)
    {
		short _value = -1;
		
		if (_ecuSystemIdMap.ContainsKey(systemName)) _value = _ecuSystemIdMap[systemName];
		
    	return (byte)_value;
    }
    
    /// <summary>
    /// The wrapper is listed before CreateEcu runs, both under the lock, so it stays in _ecuList
    /// even if CreateEcu throws.
    /// </summary>
    unsafe public ICDefaultEcu AddEcu(ICS_DefaultECU *pEcu)
    {
    	try
    	{
    		mp_critSec.@lock();
    		ManagedEcu managedEcu = new ManagedEcu(pEcu);
	    	_ecuList.Add(managedEcu);
    		return CreateEcu(managedEcu);
    	}
		finally
		{
			mp_critSec.unlock();
		}
    }

    protected static CEcuFactory _factoryInstance = null;
    /// <summary>
    /// Counts Instance calls not yet matched by Release.
    /// </summary>
    protected static int _referenceCount = 0;
    
    // Creates a instance of CEcuFactory if one does not exist, or
    // retrieves one, incrementing the instance counter
    unsafe public static CEcuFactory Instance()
    {
    	// A negative count restarts at 1 rather than being incremented.
    	if ( _referenceCount < 0 ) _referenceCount = 1; else _referenceCount++;
    	
    	if (_factoryInstance == null)
    	{
    		_factoryInstance = new CEcuFactory();
    	}
    	return _factoryInstance;
    }
    
    protected void InitInstance()
	{
		// Dictionary.Add throws on a repeated key, so each name appears once; ids may repeat, as
		// CS_ECU and CS_EBS5_BOOT both map to 3.
		_ecuClassIdMap.Add("CS_DefaultECU", 0);
	    _ecuClassIdMap.Add("CS_CommonECU", 1);
	    _ecuClassIdMap.Add("CS_ECU", 3);
	    _ecuClassIdMap.Add("CS_TEST", 2);
	    _ecuClassIdMap.Add("CS_A4", 4);
	    _ecuClassIdMap.Add("CS_ABS", 5);
	    _ecuClassIdMap.Add("CS_ACC", 6);
	    _ecuClassIdMap.Add("CS_ACS", 7);
	    _ecuClassIdMap.Add("CS_APS", 8);
	    _ecuClassIdMap.Add("CS_ATA", 9);
	    _ecuClassIdMap.Add("CS_AUS", 10);
	    _ecuClassIdMap.Add("CS_AUS3", 55);
	    _ecuClassIdMap.Add("CS_AWD", 13);
	    _ecuClassIdMap.Add("CS_BCS", 14);
	    _ecuClassIdMap.Add("CS_BWS", 15);
	    _ecuClassIdMap.Add("CS_DIS", 11);
	    _ecuClassIdMap.Add("CS_DIS2", 56);
	    _ecuClassIdMap.Add("CS_DAS", 12);
	    _ecuClassIdMap.Add("CS_COO4", 16);
	    _ecuClassIdMap.Add("CS_COO6", 17);
	    _ecuClassIdMap.Add("CS_COO7", 18);
	    _ecuClassIdMap.Add("CS_CLS1", 44);
	    _ecuClassIdMap.Add("CS_CSS", 19);
	    _ecuClassIdMap.Add("CS_CTR", 20);
	    _ecuClassIdMap.Add("CS_CUV", 21);
	    _ecuClassIdMap.Add("CS_EBS_5", 22);
	    _ecuClassIdMap.Add("CS_EBS5_BOOT", 3);
	    _ecuClassIdMap.Add("CS_EEC3", 47);
	    _ecuClassIdMap.Add("CS_ELC3", 23);
	    _ecuClassIdMap.Add("CS_ELC4", 49);
	    _ecuClassIdMap.Add("CS_ICL", 24);
	    _ecuClassIdMap.Add("CS_ICL2", 25);
	    _ecuClassIdMap.Add("CS_ICL2_RECOVERY", 53);
	    _ecuClassIdMap.Add("CS_LAS", 26);
	    _ecuClassIdMap.Add("CS_LAS2", 27);
	    _ecuClassIdMap.Add("CS_LDW", 28);
	    _ecuClassIdMap.Add("CS_FLC1", 58);
	    _ecuClassIdMap.Add("CS_OPC", 29);
	    _ecuClassIdMap.Add("CS_OPC4_BOOT", 51);
	    _ecuClassIdMap.Add("CS_OPC5", 30);
	    _ecuClassIdMap.Add("CS_RET", 31);
	    _ecuClassIdMap.Add("CS_RET2", 32);
	    _ecuClassIdMap.Add("CS_S6", 33);
	    _ecuClassIdMap.Add("CS_S6IM", 34);
	    _ecuClassIdMap.Add("CS_S6_BOOT", 50);
	    _ecuClassIdMap.Add("CS_S7", 35);
	    _ecuClassIdMap.Add("CS_S8", 48);
	    _ecuClassIdMap.Add("CS_SCR", 36);
	    _ecuClassIdMap.Add("CS_SVIP", 37);
	    _ecuClassIdMap.Add("CS_TCO", 38);
	    _ecuClassIdMap.Add("CS_TPM", 41);
	    _ecuClassIdMap.Add("CS_TCOSC1", 39);
	    _ecuClassIdMap.Add("CS_TCOSC2", 40);
	    _ecuClassIdMap.Add("CS_WTA", 42);
	    _ecuClassIdMap.Add("CS_ZF", 43);
	    _ecuClassIdMap.Add("CS_HMS1", 45);
	    _ecuClassIdMap.Add("CS_C200", 46);
	    _ecuClassIdMap.Add("CS_ZF3", 52);
	    _ecuClassIdMap.Add("CS_BMU5", 54);
	    _ecuClassIdMap.Add("CS_BCI1", 57);

	    // Read by GetAddress, whose byte result can hold every id here, since they all lie between
	    // 0 and 255.
	    _ecuSystemIdMap.Add("ACC",25);
		_ecuSystemIdMap.Add("ACS",27);
		_ecuSystemIdMap.Add("APS",48);
		_ecuSystemIdMap.Add("ATA",68);
		_ecuSystemIdMap.Add("AUS",44);
		_ecuSystemIdMap.Add("AWD",4);
		_ecuSystemIdMap.Add("BWE",230);
		_ecuSystemIdMap.Add("BCS",33);
		_ecuSystemIdMap.Add("BMS",11);
		_ecuSystemIdMap.Add("BWS",46);
		_ecuSystemIdMap.Add("DIS",42);
		_ecuSystemIdMap.Add("DAS",17);
		_ecuSystemIdMap.Add("COO",39);
		_ecuSystemIdMap.Add("COOIM",50);
		_ecuSystemIdMap.Add("CSS",100);
		_ecuSystemIdMap.Add("CTS",40);
		_ecuSystemIdMap.Add("DCS",236);
		_ecuSystemIdMap.Add("EEC",61);
		_ecuSystemIdMap.Add("EMS",0);
		_ecuSystemIdMap.Add("GMS",3);
		_ecuSystemIdMap.Add("ICL",23);
		_ecuSystemIdMap.Add("LAS",29);
		_ecuSystemIdMap.Add("LDW",232);
		_ecuSystemIdMap.Add("RET",16);
		_ecuSystemIdMap.Add("RTI",251);
		_ecuSystemIdMap.Add("SMA",64);
		_ecuSystemIdMap.Add("SMS",47);
		_ecuSystemIdMap.Add("TCO",238);
		_ecuSystemIdMap.Add("TPM",51);
		_ecuSystemIdMap.Add("TGS",235);
		_ecuSystemIdMap.Add("VIS",30);
		_ecuSystemIdMap.Add("WTA",69);
		_ecuSystemIdMap.Add("HMS",239);
		_ecuSystemIdMap.Add("RTC",74);
		_ecuSystemIdMap.Add("BMU",243);
		_ecuSystemIdMap.Add("RPS",252);
	}
	
	protected Dictionary<string, short> _ecuClassIdMap;
	protected Dictionary<string, short> _ecuSystemIdMap;
	protected List<ManagedEcu> _ecuList; 
	/// <summary>
	/// Static yet assigned in the constructor; AddEcu, ClearEcu and ClearEcuList hold it while
	/// changing _ecuList.
	/// </summary>
	protected static CriticalLock mp_critSec;
		
  	/// <summary>
  	/// Both branches end in Release, so each path lowers the reference count once.
  	/// </summary>
  	protected virtual void Dispose(bool disposing)
  	{
  		if (disposing)
  		{
  			DisposeManaged();
		}
		else
		{
			FinalizeUnmanaged();
		}
	}
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	~CEcuFactory()
	{
		Dispose(false);
	}
}
}
