using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
  /// <summary>
  /// Groups and States both hold one SelectAll entry. When that entry is checked, ApplyFilterCmd
  /// sends null for that list, which means no filter.
  /// </summary>
  internal class FilterViewModel : ViewModelBase
  {
    private readonly ILocationService locationService;

    private ObservableCollection<GroupModel> groups;
    private bool hasGroups;
    private bool isGroupsFilterEnable;
    private bool isStateFilterEnable;
    private ObservableCollection<StateModel> states;

    public FilterViewModel(ILocationService locationService)
    {
      this.locationService = locationService;
    }

    public ICommand ApplyFilterCommand => new RelayCommandAsync(ApplyFilterCmd);

    public ICommand ClearFilterCommand => new RelayCommand(ClearFilterCmd);

    public FilterDto Filter { get; set; }

    public ICommand GroupFilterCommand => new RelayCommand(GroupFilterCmd);

    public ObservableCollection<GroupModel> Groups
    {
      get => groups;
      set => SetPropertyValue(ref groups, value);
    }

    public bool HasGroups
    {
      get => hasGroups;
      set => SetPropertyValue(ref hasGroups, value);
    }

    public bool IsGroupsFilterEnable
    {
      get => isGroupsFilterEnable;
      set => SetPropertyValue(ref isGroupsFilterEnable, value);
    }

    public bool IsStateFilterEnable
    {
      get => isStateFilterEnable;
      set => SetPropertyValue(ref isStateFilterEnable, value);
    }

    public ICommand SelectGroupCommand => new RelayCommand<GroupModel>(SelectGroupCmd);

    public ICommand SelectStateCommand => new RelayCommand<StateModel>(SelectStateCmd);

    public ObservableCollection<StateModel> States
    {
      get => states;
      set => SetPropertyValue(ref states, value);
    }

    public ICommand StateFilterCommand => new RelayCommand(StateFilterCmd);

    public override async Task Initialize(object navigationData)
    {
      try
      {
        if (NetworkService.IsNetworkAvailable)
        {
          if (navigationData is FilterDto filterDto)
          {
            Filter = filterDto;

            // Groups and States stay null when offline or when navigationData is not a FilterDto;
            // most commands below use them without null checks.
            Groups = await locationService.GetGroups(User.Security, User.CustomerId);
            States = await locationService.GetVehicleStates();

            if (Groups != null)
            {
              HasGroups = Groups.Any();
            }

            // Marking runs after both lists have loaded. A stored selection that is null or empty
            // leaves the service's default check states unchanged.
            MarkSelectedFilter();
            IsStateFilterEnable = true;
          }
        }
        else
        {
          ToastService.ShortAlert(TranslateService.Get("strOffline"));
        }
      }
      catch (Exception ex)
      {
        SendException(ex, ExceptionCode.ERROR_GET_FILTERS, true);
      }
    }

    private async Task ApplyFilterCmd()
    {
      try
      {
        AnalyticsSendEvent(Trace.TrackCommand, "ApplyFilter");
        await ShowProgressDialog();

        // Both lists are reset first, so when SelectAll is checked the filter returns null rather
        // than keeping a previous selection.
        Filter.SelectedGroups = null;
        Filter.SelectedStates = null;

        if (!Groups.Any(s => s.SelectAll && s.IsChecked))
        {
          Filter.SelectedGroups = Groups.Where(s => s.IsChecked).ToList();
        }

        if (!States.Any(s => s.SelectAll && s.IsChecked))
        {
          Filter.SelectedStates = States.Where(s => s.IsChecked).ToList();
        }

        // The source screen receives the filter object directly as well as through navigation.
        // Filter.Source must be set, because its type picks where GoToBackHome returns.
        if (Filter.Source is IResultSearch resultSearch)
        {
          resultSearch.Filter = Filter;
        }

        await NavigationService.GoToBackHome(Filter, Filter.Source.GetType());
      }
      catch (Exception ex)
      {
        SendException(ex, ExceptionCode.ERROR_APPLY_FILTERS, true);
      }
      finally
      {
        HideProgressDialog();
      }
    }

    /// <summary>
    /// Clearing means selecting everything: only the SelectAll group stays checked, while every
    /// state, SelectAll included, is checked.
    /// </summary>
    private void ClearFilterCmd()
    {
      foreach (var item in Groups ?? Enumerable.Empty<GroupModel>())
      {
        if (item.SelectAll)
        {
          item.IsChecked = true;
        }
        else
        {
          item.IsChecked = false;
        }
      }

      foreach (var item in States ?? Enumerable.Empty<StateModel>())
      {
        item.IsChecked = true;
      }
    }

    private void GroupFilterCmd()
    {
      IsGroupsFilterEnable = true;
      IsStateFilterEnable = !IsGroupsFilterEnable;
    }

    private void MarkSelectedFilter()
    {
      if (Filter.SelectedGroups != null && Filter.SelectedGroups.Any())
      {
        foreach (var group in Groups)
        {
          var selectedItem = Filter.SelectedGroups.FirstOrDefault(s => s.Id == group.Id);
          group.IsChecked = selectedItem != null;
        }
      }

      if (Filter.SelectedStates != null && Filter.SelectedStates.Any())
      {
        foreach (var state in States)
        {
          var selectedItem = Filter.SelectedStates.FirstOrDefault(s => s.State == state.State);
          state.IsChecked = selectedItem != null;
        }
      }
    }

    /// <summary>
    /// Groups act as single choice. The tapped group flips and every other group, SelectAll
    /// included, takes the opposite value, so checking one clears the rest. Matching is by Name, so
    /// groups that share a name flip together.
    /// </summary>
    private void SelectGroupCmd(GroupModel group)
    {
      group.IsChecked = !group.IsChecked;

      foreach (var item in Groups.Where(i => i.Name != group.Name))
      {
        item.IsChecked = !group.IsChecked;
      }
    }

    /// <summary>
    /// States act as multi choice. Toggling SelectAll sets every state to its value. Unchecking any
    /// state clears SelectAll. This needs exactly one SelectAll state, or FirstOrDefault returns
    /// null and the property set throws.
    /// </summary>
    private void SelectStateCmd(StateModel state)
    {
      state.IsChecked = !state.IsChecked;

      if (state.SelectAll)
      {
        foreach (var item in States.Where(i => !i.SelectAll))
        {
          item.IsChecked = state.IsChecked;
        }
      }
      else
      {
        if (!state.IsChecked)
        {
          States.FirstOrDefault(s => s.SelectAll).IsChecked = false;
        }
      }

      // When every state other than SelectAll is checked, SelectAll is checked too. With 4 states
      // plus SelectAll, 4 checked equals Count − 1 = 4.
      if (States.Count(s => s.IsChecked && !s.SelectAll) == (States.Count - 1))
      {
        States.FirstOrDefault(s => s.SelectAll).IsChecked = true;
      }
    }

    /// <summary>
    /// The group and state panels are exclusive: opening one closes the other.
    /// </summary>
    private void StateFilterCmd()
    {
      IsStateFilterEnable = true;
      IsGroupsFilterEnable = !IsStateFilterEnable;
    }
  }
}
