namespace OmniRig

{

  using System;

  using System.Runtime.InteropServices;



  /// <summary>
  /// TypeIdentifier ties this delegate to the COM library's type by scope and name, so renaming or
  /// moving it breaks type equivalence with the embedded interop type.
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
    /// Values follow declaration order, so ST_NOTCONFIGURED is zero; reordering members changes the
    /// numbers exchanged with the COM server.
    /// </summary>
    ST_NOTCONFIGURED,

    ST_DISABLED,

    ST_PORTBUSY,

    ST_NOTRESPONDING,

    ST_ONLINE

  }

}
