/*
 * Builds a managed snapshot of a native guide. Parse reads its name, presentation name, purpose,
 * explanation, procedure and step count through NativeModule calls, and copies each text value
 * into a .NET string. The name comes from a key through its characters and length. The four text
 * fields come from wide-string handles through their size and data pointer, and each size is
 * checked against int.MaxValue before it is copied. The constructor sets every string to empty, so
 * an unparsed instance has no null text, and StepCount starts at zero.
 */
using System;

namespace Ixrano.Sdp.GuidedMethod.User
{
  /** 
   * GuideInformation provides the information about a guide, such as its name, explanation,
   * name presentation and step count.
   */
  public sealed class GuideInformation
  {
    /// <summary>
    /// This needs an unsafe context, and the guide pointer must stay valid during the call because
    /// characters are read straight from native memory while they are copied.
    /// </summary>
    unsafe public static GuideInformation Parse( GmFramework.GuidedMethod* guide ) 
    {
      // A null pointer is rejected before any native call can dereference it.
      if( null == guide )
      {
        throw new ArgumentNullException( "guide" );
      }
      
      GuideInformation guideInformation = new GuideInformation();

      std.ComparableKey* name = NativeModule.ParserGM_getName( guide );
      guideInformation.Name = NativeModule.UnicodeToString(
        NativeModule.ComparableKeyChars( name ),
        NativeModule.ComparableKeyLength( name ) );

      std.NameHandle* namePresentation = NativeModule.ParserGM_getNamePresentation( guide );
      uint namePresentation_Length = NativeModule.WStringSize( namePresentation );
      char* namePresentation_Ptr = NativeModule.WStringData( namePresentation );
      // The String constructor takes an int length, and casting a uint above 2147483647 would wrap
      // it to a negative value; for example, 2147483648u cast to int gives -2147483648. Such a
      // size is therefore rejected first.
      if( namePresentation_Length > 2147483647u )
      {
        throw new ArgumentOutOfRangeException( "Size of string exceeds INT_MAX." );
      }
      // new String(char*, int, int) copies the characters, so the resulting string does not depend
      // on the native buffer afterwards.
      guideInformation.NamePresentation = 
        new String( namePresentation_Ptr, 0, (int)namePresentation_Length ); 

      std.NameHandle* purpose = NativeModule.ParserGM_getPurpose( guide );
      uint purpose_Length = NativeModule.WStringSize( purpose );
      char* purpose_Ptr = NativeModule.WStringData( purpose );
      if( purpose_Length > 2147483647u )
      {
        throw new ArgumentOutOfRangeException( "Size of string exceeds INT_MAX." );
      }
      guideInformation.Purpose =
        new String( purpose_Ptr, 0, (int)purpose_Length ); 

      std.NameHandle* explanation = NativeModule.ParserGM_getExplanation( guide );
      uint explanation_Length = NativeModule.WStringSize( explanation );
      char* explanation_Ptr = NativeModule.WStringData( explanation );
      if( explanation_Length > 2147483647u )
      {
        throw new ArgumentOutOfRangeException( "Size of string exceeds INT_MAX." );
      }
      guideInformation.Explanation =
        new String( explanation_Ptr, 0, (int)explanation_Length ); 

      std.NameHandle* procedure = NativeModule.ParserGM_getProcedure( guide );
      uint procedure_Length = NativeModule.WStringSize( procedure );
      char* procedure_Ptr = NativeModule.WStringData( procedure );
      if( procedure_Length > 2147483647u )
      {
        throw new ArgumentOutOfRangeException( "Size of string exceeds INT_MAX." );
      }
      guideInformation.Procedure =
        new String( procedure_Ptr, 0, (int)procedure_Length ); 

      // The step count is stored as returned, with no range check.
      guideInformation.StepCount = NativeModule.ParserGM_getStepCount( guide );

      return guideInformation;
    }

    public GuideInformation()
    {
      Name              = String.Empty;
      NamePresentation  = String.Empty;
      Purpose = String.Empty;
      Explanation = String.Empty;
      Procedure = String.Empty;
    }

    /**
     * The name of the guide.
     */
    public string Name
    {
      get;
      set;
    }

    /**
     * The name of the guide to be displayed in the UI. This is the human readable
     * name of the guide.
     */
    public string NamePresentation
    {
      get;
      set;
    }

    /**
     * The purpose of the guide.
     */
    public string Purpose
    {
      get;
      set;
    }

    /**
     * The explanation of the guide.
     */
    public string Explanation
    {
      get;
      set;
    }

    /**
     * The full procedure of the guide.
     */
    public string Procedure
    {
      get;
      set;
    }

    /**
     * The number of steps in the guide.
     */
    public int StepCount
    {
      get;
      set;
    }

    public override string ToString()
    {
      string name             = Name;
      string namePresentation = NamePresentation;
      int    stepCount        = StepCount;

      // Only three of the six fields appear here; Purpose, Explanation and Procedure are left out.
      return String.Format( "Name: {0}, NamePresenation: {1}, StepCount: {2}",
                            name, namePresentation, stepCount );
    }
  }
}
