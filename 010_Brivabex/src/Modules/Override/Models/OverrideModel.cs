/*
 * Holds the override settings as a bindable, serializable record of byte COM port numbers, boolean
 * override switches and three tower configuration values. Every setter goes through Prism's
 * SetProperty, which stores the value and raises PropertyChanged only when the value differs from
 * the stored one, so listeners hear only real changes. The constructor and SetDefaultValues put
 * the object into its default state (ports 0, switches off, towers D). ShallowClone hands out an
 * independent copy.
 */
using System;
using Prism.Mvvm;

using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;

using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Override.Models
{
  [Serializable]
  public class OverrideModel : BindableBase, IOverrideModel, IFileModel<OverrideModel>, IShallowCloneable<OverrideModel>
  {
    #region Fields

    /// <summary>
    /// Port numbers are bytes, so each lies in 0..255; 0 is the value used on reset.
    /// </summary>
    private byte _E7032Comport;
    private byte _E7032DComport;
    private byte _IMSComport7032D;
    private byte _IMSComport7200;
    private byte _IMSComport7410;
    private byte _IMSComportTower1;
    private byte _IMSComportTower2;
    private byte _IMSComportTower3;

    /// <summary>
    /// Override switches; false is their default in both the constructor and SetDefaultValues.
    /// </summary>
    private bool _IsMasterOverride;
    private bool _IsOverride7032;
    private bool _IsOverride7032D;
    private bool _IsOverride7200;
    private bool _IsOverride7410;
    private bool _IsOverride7650;
    private bool _IsOverrideTowers;

    /// <summary>
    /// The default here is D, not the Error value that the option list uses for its placeholder.
    /// </summary>
    private TowerConfigurationTypes _Tower1Configuration;
    private TowerConfigurationTypes _Tower2Configuration;
    private TowerConfigurationTypes _Tower3Configuration;

    private byte _Unicard16Comport;
    private byte _Unicard17Comport;
    private byte _Unicard4Comport;
    private byte _Unicard5Comport;
    private byte _Unicard6Comport;
    private byte _Unicard7Comport;
    private byte _Unicard8Comport;
    private byte _Unicard9Comport;

    private byte _XAxisComport;
    private byte _YAxisComport;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// The assignments go through the setters, but a new object has no listeners yet, so no
    /// notification reaches anyone. IMSComport7410 and IsOverride7410 are not assigned here and
    /// keep the C# field defaults, 0 and false.
    /// </summary>
    public OverrideModel()
    {
      Unicard4Comport = 0;
      Unicard5Comport = 0;
      Unicard6Comport = 0;
      Unicard7Comport = 0;
      Unicard8Comport = 0;
      Unicard9Comport = 0;
      Unicard16Comport = 0;
      Unicard17Comport = 0;
      XAxisComport = 0;
      YAxisComport = 0;
      E7032Comport = 0;
      E7032DComport = 0;
      IMSComport7032D = 0;
      IMSComport7200 = 0;
      IMSComportTower1 = 0;
      IMSComportTower2 = 0;
      IMSComportTower3 = 0;

      Tower1Configuration = TowerConfigurationTypes.D;
      Tower2Configuration = TowerConfigurationTypes.D;
      Tower3Configuration = TowerConfigurationTypes.D;
      IsMasterOverride = false;
      IsOverride7200 = false;
      IsOverride7650 = false;
      IsOverride7032 = false;
      IsOverride7032D = false;
      IsOverrideTowers = false;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Every property below follows this pattern: the getter returns the backing field, and the
    /// setter calls SetProperty, which takes the caller's member name, so the raised name matches
    /// the property (for example "E7032Comport").
    /// </summary>
    public byte E7032Comport
    {
      get { return _E7032Comport; }
      set { SetProperty(ref _E7032Comport, value); }
    }

    public byte E7032DComport
    {
      get { return _E7032DComport; }
      set { SetProperty(ref _E7032DComport, value); }
    }

    public byte IMSComport7032D
    {
      get { return _IMSComport7032D; }
      set { SetProperty(ref _IMSComport7032D, value); }
    }

    public byte IMSComport7200
    {
      get { return _IMSComport7200; }
      set { SetProperty(ref _IMSComport7200, value); }
    }

    public byte IMSComport7410
    {
      get { return _IMSComport7410; }
      set { SetProperty(ref _IMSComport7410, value); }
    }

    public byte IMSComportTower1
    {
      get { return _IMSComportTower1; }
      set { SetProperty(ref _IMSComportTower1, value); }
    }

    public byte IMSComportTower2
    {
      get { return _IMSComportTower2; }
      set { SetProperty(ref _IMSComportTower2, value); }
    }

    public byte IMSComportTower3
    {
      get { return _IMSComportTower3; }
      set { SetProperty(ref _IMSComportTower3, value); }
    }

    public bool IsMasterOverride
    {
      get { return _IsMasterOverride; }
      set { SetProperty(ref _IsMasterOverride, value); }
    }

    public bool IsOverride7032
    {
      get { return _IsOverride7032; }
      set { SetProperty(ref _IsOverride7032, value); }
    }

    public bool IsOverride7032D
    {
      get { return _IsOverride7032D; }
      set { SetProperty(ref _IsOverride7032D, value); }
    }

    public bool IsOverride7200
    {
      get { return _IsOverride7200; }
      set { SetProperty(ref _IsOverride7200, value); }
    }

    public bool IsOverride7410
    {
      get { return _IsOverride7410; }
      set { SetProperty(ref _IsOverride7410, value); }
    }

    public bool IsOverride7650
    {
      get { return _IsOverride7650; }
      set { SetProperty(ref _IsOverride7650, value); }
    }

    public bool IsOverrideTowers
    {
      get { return _IsOverrideTowers; }
      set { SetProperty(ref _IsOverrideTowers, value); }
    }

    public TowerConfigurationTypes Tower1Configuration
    {
      get { return _Tower1Configuration; }
      set { SetProperty(ref _Tower1Configuration, value); }
    }

    public TowerConfigurationTypes Tower2Configuration
    {
      get { return _Tower2Configuration; }
      set { SetProperty(ref _Tower2Configuration, value); }
    }

    public TowerConfigurationTypes Tower3Configuration
    {
      get { return _Tower3Configuration; }
      set { SetProperty(ref _Tower3Configuration, value); }
    }

    public byte Unicard16Comport
    {
      get { return _Unicard16Comport; }
      set { SetProperty(ref _Unicard16Comport, value); }
    }

    public byte Unicard17Comport
    {
      get { return _Unicard17Comport; }
      set { SetProperty(ref _Unicard17Comport, value); }
    }

    public byte Unicard4Comport
    {
      get { return _Unicard4Comport; }
      set { SetProperty(ref _Unicard4Comport, value); }
    }

    public byte Unicard5Comport
    {
      get { return _Unicard5Comport; }
      set { SetProperty(ref _Unicard5Comport, value); }
    }

    public byte Unicard6Comport
    {
      get { return _Unicard6Comport; }
      set { SetProperty(ref _Unicard6Comport, value); }
    }

    public byte Unicard7Comport
    {
      get { return _Unicard7Comport; }
      set { SetProperty(ref _Unicard7Comport, value); }
    }

    public byte Unicard8Comport
    {
      get { return _Unicard8Comport; }
      set { SetProperty(ref _Unicard8Comport, value); }
    }

    public byte Unicard9Comport
    {
      get { return _Unicard9Comport; }
      set { SetProperty(ref _Unicard9Comport, value); }
    }

    public byte XAxisComport
    {
      get { return _XAxisComport; }
      set { SetProperty(ref _XAxisComport, value); }
    }

    public byte YAxisComport
    {
      get { return _YAxisComport; }
      set { SetProperty(ref _YAxisComport, value); }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Resets every property: 18 ports to 0, three towers to D and seven switches to false. Unlike
    /// the constructor, this runs on a live object, so each property whose value actually changes
    /// raises PropertyChanged. For example, with Unicard4Comport at 3, one "Unicard4Comport"
    /// notification fires, while ports already at 0 stay silent.
    /// </summary>
    public void SetDefaultValues()
    {
      Unicard4Comport = 0;
      Unicard5Comport = 0;
      Unicard6Comport = 0;
      Unicard7Comport = 0;
      Unicard8Comport = 0;
      Unicard9Comport = 0;
      Unicard16Comport = 0;
      Unicard17Comport = 0;

      E7032Comport = 0;
      E7032DComport = 0;


      IMSComport7032D = 0;

      XAxisComport = 0;
      YAxisComport = 0;

      IMSComport7200 = 0;
      IMSComport7410 = 0;

      IMSComportTower1 = 0;
      IMSComportTower2 = 0;
      IMSComportTower3 = 0;

      Tower1Configuration = TowerConfigurationTypes.D;
      Tower2Configuration = TowerConfigurationTypes.D;
      Tower3Configuration = TowerConfigurationTypes.D;
      IsMasterOverride = false;
      IsOverride7200 = false;
      IsOverride7650 = false;
      IsOverride7032 = false;
      IsOverride7032D = false;
      IsOverrideTowers = false;
      IsOverride7410 = false;
    }

    /// <summary>
    /// A shallow clone of the underlying model data.
    /// </summary>
    public OverrideModel ShallowClone()
    {
      // MemberwiseClone copies every field, including those of base classes. The fields declared
      // here are all bytes, bools and enums, so later edits to the clone do not touch this
      // instance, and edits here do not touch the clone.
      return (OverrideModel)MemberwiseClone();
    }

    #endregion Methods
  }
}
