/*
 * Declares COM interop types for a server object, OmniRigX, which exposes two RigX objects and
 * raises change events that carry a rig number. Each RigX reports a status and status text, gets
 * or sets three integer frequencies and a mode, and says whether a given RigParamX can be read or
 * written.
 */
namespace OmniRig

{

  using System;

  using System.Runtime.InteropServices;



  /// <summary>
  /// Params is a plain int, so it can hold one or more RigParamX bits OR-ed together.
  /// </summary>
  [TypeIdentifier("4fe359c5-a58f-459d-be95-ca559fb4f270", "OmniRig.IOmniRigXEvents_ParamsChangeEventHandler")]

  public delegate void IOmniRigXEvents_ParamsChangeEventHandler([In] int RigNumber, [In] int Params);



  [TypeIdentifier("4fe359c5-a58f-459d-be95-ca559fb4f270", "OmniRig.IOmniRigXEvents_RigTypeChangeEventHandler")]

  public delegate void IOmniRigXEvents_RigTypeChangeEventHandler([In] int RigNumber);



  [TypeIdentifier("4fe359c5-a58f-459d-be95-ca559fb4f270", "OmniRig.IOmniRigXEvents_StatusChangeEventHandler")]

  public delegate void IOmniRigXEvents_StatusChangeEventHandler([In] int RigNumber);



  [Guid("47EE3D83-5CC0-4C3E-94FB-28FF8DC79C48"), TypeIdentifier("4fe359c5-a58f-459d-be95-ca559fb4f270", "OmniRig.RigStatusX")]

  public enum RigStatusX

  {

    /// <summary>
    /// Values are implicit, running from 0 here up to 4 for ST_ONLINE.
    /// </summary>
    ST_NOTCONFIGURED,

    ST_DISABLED,

    ST_PORTBUSY,

    ST_NOTRESPONDING,

    ST_ONLINE

  }



  /// <summary>
  /// Each member is a distinct single bit, for example PM_FREQ is 0x2 and PM_AM is 0x20000000, so
  /// members can be combined and tested with bitwise operations.
  /// </summary>
  public enum RigParamX

  {

    PM_FREQ = 0x2,

    PM_FREQA = 0x4,

    PM_FREQB = 0x8,

    PM_CW_U = 0x800000,

    PM_CW_L = 0x1000000,

    PM_SSB_U = 0x2000000,

    PM_SSB_L = 0x4000000,

    PM_DIG_U = 0x8000000,

    PM_DIG_L = 0x10000000,

    PM_AM = 0x20000000,

    PM_FM = 0x40000000

  }



  [ComImport, Guid("787cb8ca-8359-4a5d-9d69-bd3d4fb2ebc1")]

  public interface RigX

  {

    string RigType { get; }

    RigStatusX Status { get; }

    string StatusStr { get; }

    int Freq { get; set; }

    int FreqA { get; set; }

    int FreqB { get; set; }

    RigParamX Mode { get; set; }

    bool IsParamReadable([In] RigParamX Param);

    bool IsParamWriteable([In] RigParamX Param);

  }



  /// <summary>
  /// CoClass makes "new OmniRigX()" create the OmniRig server's class.
  /// </summary>
  [ComImport, Guid("805c5f24-18b5-40d2-8a97-477783428af0"), CoClass(typeof(OmniRigXClass))]

  public interface OmniRigX

  {

    bool DialogVisible { get; set; }

    RigX Rig1 { get; }

    RigX Rig2 { get; }

    event IOmniRigXEvents_ParamsChangeEventHandler ParamsChange;

    event IOmniRigXEvents_StatusChangeEventHandler StatusChange;

    event IOmniRigXEvents_RigTypeChangeEventHandler RigTypeChange;

  }

}
