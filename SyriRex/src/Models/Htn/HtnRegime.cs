/*
 * Hypertension regime with notifying properties for its steps, sort order, last-item flag and last
 * step.
 */
using System.Collections.Generic;
using SyriRex.Shared.Enum;
using SyriRex.ViewModels;

namespace SyriRex.Models.Htn
{
  public class HtnRegime : NotifyPropertyChangedBase
  {
    private IReadOnlyList<HtnResultStepModel> _regimeSteps;
    private int _sortOrder;
    /// <summary>
    /// Starts false here, unlike the therapy and reference models, which start true.
    /// </summary>
    private bool _isNotLastItem = false;
    private HtnResultStepModel _lastStep;

    /// <summary>
    /// Plain auto-properties, which raise no change notifications.
    /// </summary>
    public long Id { get; set; }
    public string Name { get; set; }
    public string GroupName { get; set; }
    public RegimeType Type { get; set; }

    public IReadOnlyList<HtnResultStepModel> RegimeSteps
    {
      get
      {
        return _regimeSteps;
      }
      set
      {
        SetProperty(ref _regimeSteps, value);
        // Tells listeners to re-read LastStep whenever the step list changes. The stored value
        // itself changes only through its own setter.
        RaisePropertyChanged(nameof(LastStep));
      }
    }

    public int SortOrder
    {
      get
      {
        return _sortOrder;
      }
      set
      {
        SetProperty(ref _sortOrder, value);
      }
    }

    public bool IsNotLastItem
    {
      get
      {
        return _isNotLastItem;
      }
      set
      {
        SetProperty(ref _isNotLastItem, value);
      }
    }

    /// <summary>
    /// Kept in its own field and never derived from RegimeSteps.
    /// </summary>
    public HtnResultStepModel LastStep
    {
      get
      {
        return _lastStep;
      }
      set
      {
        SetProperty(ref _lastStep, value);
      }
    }
  }
}
