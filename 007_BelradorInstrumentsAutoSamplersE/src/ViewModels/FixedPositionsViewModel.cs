/*
 * Provides the data and commands for a screen that lets the user re-teach the robot's fixed
 * positions. Two lists are kept in step: _CurrentPositions holds the default entries of every tray
 * set the configuration enables, and _CustomPositions mirrors the positions stored in Model.
 * SyncCollections puts each custom entry in place of its default in the current list. Live X/Y/Z
 * values arrive through event aggregator events, and applying a selection copies X and Y,
 * converted to inches, onto it. SetRobotCommands must be called before any move or gripper
 * command, or the null reference is caught and published as an error.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Belrador.IMS.Events;
using Belrador.Instruments.AutoSamplers.E7650.Controllers;
using Belrador.Instruments.AutoSamplers.E7650.Directories;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using Belrador.Instruments.AutoSamplers.E7650.Models;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Utils.DesignMode;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using System;

namespace Belrador.Instruments.AutoSamplers.E7650.ViewModels
{
  public class FixedPositionsViewModel : IOViewModelBase<FixedPositionsModel>
  {
    #region Private Fields
    /// <summary>
    /// Tolerance, on each side of a default coordinate, that a taught X or Y may differ by and
    /// still be accepted by IsInRange.
    /// </summary>
    private const double RANGE = 0.2; // inches
    private IConfiguration _Configuration;
    private ObservableCollection<Position> _CurrentPositions;
    private int _CurrentX;
    private int _CurrentY;
    private int _CurrentZ;
    private ObservableCollection<Position> _CustomPositions;
    private ICollectionView _CustomPositionsView;
    private string _ErrorMessage;
    private FixedPositionsModel _Model;
    private ICollectionView _CurrentPositionsView;
    private IEventAggregator _EventAggregator;
    private RobotCommands _RobotCommands;
    private int _SelectedIndex;
    private Position _SelectedPostion;
    private ErrorPublisher _ErrorPublisher;
    #endregion Private Fields

    #region Calculated Properties
    /// <summary>
    /// Divides by 4000 steps per inch and rounds to three decimals, so 5001 steps gives 1.25 and
    /// 10000 gives 2.5.
    /// </summary>
    private double ConvertStepsToInches(int steps)
    {
      var result = System.Math.Round((double)steps / 4000, 3);
      return result;
    }
    #endregion Calculated Properties

    #region Constructors
    /// <summary>
    /// Never reads _Configuration, which stays null here, so it skips UpdateCurrentPositions, event
    /// subscriptions and command creation.
    /// </summary>
    public FixedPositionsViewModel()
    {
      Initialize();
      LoadDefaultFile();
      UpdatedCustomPositions();
    }

    internal void SetRobotCommands(RobotCommands robotCommands)
    {
      _RobotCommands = robotCommands;
    }

    public FixedPositionsViewModel(IEventAggregator eventAggregator, IConfiguration configuration)
    {
      _Configuration = configuration;
      Initialize(eventAggregator);
      SubscribeToEvents();
      // Initialize must run first, because it creates Model and sets the default extension and
      // folder that the load uses; the custom list is rebuilt from Model only after the load.
      LoadDefaultFile();
      UpdateCurrentPositions();
      UpdatedCustomPositions();

      // The first three commands are enabled only while something is selected; the PropertyChanged
      // handler re-queries them whenever SelectedPosition changes.
      ClearCommand = new BelradorCommand(ClearExecute, x => SelectedPosition != null, true);
      ApplyPositionCommand = new BelradorCommand(ApplyPositionExecute, x => SelectedPosition != null, true);
      MoveToSelectedCommand = new BelradorCommand(MoveToSelectedExecute, x => SelectedPosition != null, true);
      MoveXRelativeCommand = new BelradorCommand(MoveXRelativeExecute, true);
      MoveYRelativeCommand = new BelradorCommand(MoveYRelativeExecute, true);
      DeleteCommand = new BelradorCommand(DeleteExecute, true);
      RaiseGripperCommand = new BelradorCommand(RaiseGripperExecute , true);
      LowerGripperCommand = new BelradorCommand(LowerGripperExecute, true);
    }
    #endregion Constructors

    #region Public Properties
    public BelradorCommand ApplyPositionCommand { get; private set; }


    public BelradorCommand ClearCommand
    {
      get;
      private set;
    }

    public ICollectionView CurrentPositionsView { get { return _CurrentPositionsView; } }

    public int CurrentX
    {
      get
      {
        return _CurrentX;
      }

      private set
      {
        SetProperty(ref _CurrentX, value, () => CurrentX);
      }
    }

    public int CurrentY
    {
      get { return _CurrentY; }
      private set
      {
        SetProperty(ref _CurrentY, value, () => CurrentY);
      }
    }

    public int CurrentZ
    {
      get { return _CurrentZ; }
      private set
      {
        SetProperty(ref _CurrentZ, value, () => CurrentZ);
      }
    }

    public ObservableCollection<Position> CustomPositions
    {
      get
      {
        return _CustomPositions;
      }
    }

    public ICollectionView CustomPositionsView { get { return _CustomPositionsView; } }

    public BelradorCommand DeleteCommand
    {
      get;
      private set;
    }

    public string ErrorMessage
    {
      get
      {
        return _ErrorMessage;
      }

      private set
      {
        SetProperty(ref _ErrorMessage, value, () => ErrorMessage);
      }
    }

    public BelradorCommand LowerGripperCommand { get; private set; }
    public BelradorCommand MoveToSelectedCommand { get; private set; }

    public BelradorCommand MoveXRelativeCommand { get; private set; }

    public BelradorCommand MoveYRelativeCommand { get; private set; }

    public BelradorCommand RaiseGripperCommand { get; private set; }

    public Position SelectedPosition
    {
      get
      {
        return _SelectedPostion;
      }
      set
      {
        SetProperty(ref _SelectedPostion, value, () => SelectedPosition);
      }
    }

    protected override FixedPositionsModel Model
    {
      get
      {
        return _Model;
      }

      set
      {
        SetProperty(ref _Model, value, () => Model);
      }
    }
    #endregion Public Properties

    #region Protected Methods
    protected override void SetModelDefaultValues()
    {
      if (Model == null) Model = new FixedPositionsModel();
      Model.SetDefaultValues();
    }
    #endregion Protected Methods

    #region Private Methods
    /// <summary>
    /// Copies tray entries not already present into the current list; with index at 0 or above,
    /// each is inserted at that same slot, so A then B inserted at 3 ends up as B at 3 and A at 4.
    /// </summary>
    private void AddToCurrentPositions(TrayBase collection, int index = -1)
    {
      // For the base fixed set, the entry a new FixedPositions holds at index 0 is removed from
      // the passed collection first, so that entry is never copied.
      if (collection is FixedPositions)
      {
        collection.Remove(new FixedPositions()[0]);
      }

      foreach (Position item in collection)
      {
        if (!_CurrentPositions.Contains(item))
        {
          if (index >= 0)
          {
            _CurrentPositions.Insert(index, item);
          }
          else
          {
            _CurrentPositions.Add(item);
          }           
        }
      }
    }
    /// <summary>
    /// Updates by Name and Tray: a match is replaced in place, keeping its list order, otherwise
    /// the entry is appended.
    /// </summary>
    private void AddToCustomPositions(Position data)
    {
      var index = _CustomPositions.ToList().FindIndex(x => x.Name == data.Name && x.Tray == data.Tray);
      if (index >= 0)
      {
        _CustomPositions.RemoveAt(index);
        _CustomPositions.Insert(index, data);
      }
      else
      {
        _CustomPositions.Add(data);
      }
    }
    /// <summary>
    /// Same rule as AddToCustomPositions, applied to the stored model data, so both lists hold one
    /// entry per Name and Tray.
    /// </summary>
    private void AddToModelCollection(PositionData data)
    {
      var index = Model.CustomPositions.ToList().FindIndex(x => x.Name == data.Name && x.Tray == data.Tray);
      if (index >= 0)
      {
        Model.CustomPositions.RemoveAt(index);
        Model.CustomPositions.Insert(index, data);
      }
      else
      {
        Model.CustomPositions.Add(data);
      }
    }

    /// <summary>
    /// Two objects are built from the same live X/Y: a Position for the lists and a PositionData
    /// for the model. Z is not taught. If a default sits at X 1.0, 4600 steps gives 1.15 and is
    /// accepted; 4900 steps gives 1.225 and is rejected.
    /// </summary>
    private void ApplyPositionExecute(object obj)
    {
      var positionData = new Position(SelectedPosition.Tray, SelectedPosition.Name, new Point(ConvertStepsToInches(CurrentX), ConvertStepsToInches(CurrentY)));
      var selectedPosition = new PositionData(SelectedPosition.Tray, SelectedPosition.Name, new Point(ConvertStepsToInches(CurrentX), ConvertStepsToInches(CurrentY)));
      if (IsInRange(positionData, RANGE))
      {
        AddToModelCollection(selectedPosition);
        AddToCustomPositions(positionData);
        // Puts the new custom entry in place of its counterpart in the current list, then selects
        // the new object so the selection points at what is now shown.
        SyncCollections();
        SelectedPosition = positionData;
        RequireSave = true; 
      }
      else ErrorMessage = "VALUE OUT OF RANGE";
    }

    private void ClearExecute(object obj)
    {
      SelectedPosition = null;
      ErrorMessage = string.Empty;
    }

    /// <summary>
    /// Takes the row to delete as the command parameter; any other type does nothing. Matching is
    /// by Name and Tray in all three lists.
    /// </summary>
    private void DeleteExecute(object obj)
    {
      var positionData = obj as Position;
      if (positionData != null)
      {
        var index = _CustomPositions.ToList().FindIndex(x => x.Name == positionData.Name && x.Tray == positionData.Tray);
        if (index >= 0)
        {
          _CustomPositions.RemoveAt(index);
        }

        index = Model.CustomPositions.ToList().FindIndex(x => x.Name == positionData.Name && x.Tray == positionData.Tray);
        if (index >= 0)
        {
          Model.CustomPositions.RemoveAt(index);
        }

        index = _CurrentPositions.ToList().FindIndex(x => x.Name == positionData.Name && x.Tray == positionData.Tray);
        if (index >= 0)
        {
          _CurrentPositions.RemoveAt(index);
          // Re-runs the tray refresh with the freed slot, so tray entries no longer in the list
          // are inserted back where the deleted row was.
          UpdateCurrentPositions(index);
        }
      }
    }

    private void FixedPositionsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "SelectedPosition")
      {
        if (SelectedPosition == null) _SelectedIndex = -1;
        else
        {
          // Matched by Name only, not Tray.
          _SelectedIndex = _CurrentPositions.ToList().FindIndex(x => x.Name == SelectedPosition.Name);
          ErrorMessage = string.Empty;
        }

        ApplyPositionCommand.RaiseCanExecuteChanged();
        MoveToSelectedCommand.RaiseCanExecuteChanged();
        ClearCommand.RaiseCanExecuteChanged();
      }
    }
    /// <summary>
    /// Called by both constructors; eventAggregator is null from the parameterless one and is
    /// passed as is to the error publisher.
    /// </summary>
    private void Initialize(IEventAggregator eventAggregator = null)
    {
      _ErrorPublisher = new ErrorPublisher(eventAggregator, "FixedPositionsViewModel", "Default");

      Model = new FixedPositionsModel();

      _CustomPositions = new ObservableCollection<Position>();
      DesignModeHelper.RunWpf(() => _CustomPositionsView = CollectionViewSource.GetDefaultView(_CustomPositions));

      _CurrentPositions = new ObservableCollection<Position>();
      AddToCurrentPositions(new FixedPositions());
      DesignModeHelper.RunWpf(() => _CurrentPositionsView = CollectionViewSource.GetDefaultView(_CurrentPositions));

      _EventAggregator = eventAggregator;
      base.DefaultExtension = "7650.Positions";
      base.DefaultFolder = Paths.Current.Configuration;
    }

    /// <summary>
    /// Finds the default position with the same Name in a fresh instance of the tray set named by
    /// data.Tray; an unknown tray or name returns false. X and Y must both fall within range of
    /// that default.
    /// </summary>
    private bool IsInRange(Position data, double range)
    {
      TrayBase collection;
      switch (data.Tray)
      {
        case TrayOptions.FixedCPositions:
          collection = new FixedCPositions();
          break;
        case TrayOptions.FixedDPositions:
          collection = new FixedDPositions();
          break;
        case TrayOptions.FixedOvenPositions:
          collection = new FixedOvenPositions();
          break;
        case TrayOptions.FixedPositions:
          collection = new FixedPositions();
          break;
        default:
          return false;
      }

      var position = collection.FirstOrDefault(x => x.Name == data.Name);
      if (position == null) return false;

      var rangeX = new Belrador.Common.Functions.Mathematics.Range(position.Point.X - range, position.Point.X + range);
      if (!rangeX.ContainsValue(data.Point.X, false)) return false;

      var rangeY = new Belrador.Common.Functions.Mathematics.Range(position.Point.Y - range, position.Point.Y + range);
      if (!rangeY.ContainsValue(data.Point.Y, false)) return false;

      return true;
    }
    /// <summary>
    /// Failures from the robot are published through the error publisher rather than thrown to the
    /// view.
    /// </summary>
    private void LowerGripperExecute(object obj)
    {
      try
      {
        _RobotCommands.LowerGripper("");
      }
      catch (Exception e)
      {
        _ErrorPublisher.SetValue(e.Message);
      }
    }
    /// <summary>
    /// Moves the robot to the selected position by its name; the command is disabled when nothing
    /// is selected.
    /// </summary>
    private void MoveToSelectedExecute(object obj)
    {
      try
      {
        var status = _RobotCommands.GotoPosition(SelectedPosition.Name);
      }
      catch ( Exception e)
      {
        _ErrorPublisher.SetValue(e.Message);
      }
    }
    /// <summary>
    /// The parameter is parsed as a double and rounded by Convert.ToInt32 to the nearest integer,
    /// halves going to even (2.5 becomes 2, 3.5 becomes 4). Text that does not parse is ignored,
    /// and a null parameter throws, which is then caught and published.
    /// </summary>
    private void MoveXRelativeExecute(object obj)
    {
      try
      {
        var position = 0.0;
        if (double.TryParse(obj.ToString(), out position))
        {
          var status = _RobotCommands.MoveXRelative(System.Convert.ToInt32(position));
        }
      }
      catch (Exception e)
      {
        _ErrorPublisher.SetValue(e.Message);
      }
    }

    private void MoveYRelativeExecute(object obj)
    {
      try
      {
        var position = 0.0;
        if (double.TryParse(obj.ToString(), out position))
        {
          var status = _RobotCommands.MoveYRelative(System.Convert.ToInt32(position));
        }
      }
      catch (Exception e)
      {
        _ErrorPublisher.SetValue(e.Message);
      }
    }

    /// <summary>
    /// These handlers keep the live coordinates that ApplyPositionExecute converts and stores.
    /// </summary>
    private void OnXPositionChanged(PositionChangedEventArgs obj)
    {
      CurrentX = obj.Value;
    }
    private void OnYPositionChanged(PositionChangedEventArgs obj)
    {
      CurrentY = obj.Value;
    }

    private void OnZPositionChanged(PositionChangedEventArgs obj)
    {
      CurrentZ = obj.Value;
    }

    private void RaiseGripperExecute(object obj )
    {
      try
      {
        _RobotCommands.RaiseGripper();
      }
      catch (Exception e )
      {
        _ErrorPublisher.SetValue(e.Message);
      }
    }

    /// <summary>
    /// Removes every entry of the given tray set found in the current list, including any it was
    /// given in place of a default that SyncCollections swapped in.
    /// </summary>
    private void RemoveFromCurrentPositions(TrayBase collection)
    {
      foreach (Position item in collection)
      {
        if (_CurrentPositions.Contains(item)) _CurrentPositions.Remove(item);

      }
    }

    /// <summary>
    /// Any add, remove or clear on the custom list flags the model as needing a save.
    /// </summary>
    private void SubscribeToEvents()
    {
      PropertyChanged += FixedPositionsViewModel_PropertyChanged;
      if (_Configuration != null) _Configuration.PropertyChanged += _Configuration_PropertyChanged;
      if (CustomPositions != null) CustomPositions.CollectionChanged += CustomPositions_CollectionChanged;

      _EventAggregator?.GetEvent<XPositionChangedEvent>().Subscribe(OnXPositionChanged);
      _EventAggregator?.GetEvent<YPositionChangedEvent>().Subscribe(OnYPositionChanged);
      _EventAggregator?.GetEvent<ZPositionChangedEvent>().Subscribe(OnZPositionChanged);
      
    }
    private void CustomPositions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      RequireSave = true;
    }
    /// <summary>
    /// Only replaces existing entries: a custom position whose Name and Tray have no match in the
    /// current list is not added to it.
    /// </summary>
    private void SyncCollections()
    {
      foreach (var item in _CustomPositions)
      {
        var index = _CurrentPositions.ToList().FindIndex(x => x.Name == item.Name && x.Tray == item.Tray);
        if (index >= 0)
        {
          _CurrentPositions.RemoveAt(index);
          _CurrentPositions.Insert(index, item);
        }
      }
    }

    /// <summary>
    /// Undoes each handler attached by SubscribeToEvents, using the same null checks.
    /// </summary>
    private void UnsubscribeFromEvents()
    {
      PropertyChanged -= FixedPositionsViewModel_PropertyChanged;
      if (_Configuration != null) _Configuration.PropertyChanged -= _Configuration_PropertyChanged;
      if (CustomPositions != null) CustomPositions.CollectionChanged -= CustomPositions_CollectionChanged;

      _EventAggregator?.GetEvent<XPositionChangedEvent>().Unsubscribe(OnXPositionChanged);
      _EventAggregator?.GetEvent<YPositionChangedEvent>().Unsubscribe(OnYPositionChanged);
      _EventAggregator?.GetEvent<ZPositionChangedEvent>().Unsubscribe(OnZPositionChanged);
    }

    /// <summary>
    /// Only the three settings that decide which tray sets are listed trigger a refresh.
    /// </summary>
    private void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "IsFixedCEnabled" || e.PropertyName == "IsFixedDEnabled" || e.PropertyName == "OvenType")
      {
        UpdateCurrentPositions();
      }
    }
    /// <summary>
    /// Each optional tray set is added or removed according to the configuration, the base set is
    /// always added, and SyncCollections then puts custom entries back in place of their defaults.
    /// </summary>
    private void UpdateCurrentPositions(int index =-1)
    {

      if (_Configuration.IsFixedCEnabled) AddToCurrentPositions(new FixedCPositions(),index);
      else RemoveFromCurrentPositions(new FixedCPositions());

      if (_Configuration.IsFixedDEnabled) AddToCurrentPositions(new FixedDPositions(), index);
      else RemoveFromCurrentPositions(new FixedDPositions());

      if (_Configuration.OvenType != OvenTypes.Disabled) AddToCurrentPositions(new FixedOvenPositions(), index);
      else RemoveFromCurrentPositions(new FixedOvenPositions());

      AddToCurrentPositions(new FixedPositions(),index);

      SyncCollections();
    }
    /// <summary>
    /// Clears the custom list and rebuilds it from Model.CustomPositions, so any entry applied but
    /// not yet stored in the model is dropped.
    /// </summary>
    private void UpdatedCustomPositions()
    {
      _CustomPositions.Clear();

      foreach (var item in Model.CustomPositions)
      {
        var position = new Position(item.Tray, item.Name, item.Point);
        _CustomPositions.Add(position);
      }
      SyncCollections();
    }
    #endregion Private Methods
  }
}
