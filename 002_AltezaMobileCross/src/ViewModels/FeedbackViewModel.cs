using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;

using Alteza.Mobile.Cross.Services.Feedback;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Feedback;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
  public class FeedbackViewModel : ViewModelBase
  {
    private readonly IFeedbackService feedbackService;

    private FeedbackModel feedbackModel;

    public FeedbackViewModel(IFeedbackService feedbackService)
    {
      this.feedbackService = feedbackService;
    }

    public ICommand CloseCommand => new RelayCommandAsync(CloseCmd);

    public FeedbackModel Feedback
    {
      get => feedbackModel;
      set => SetPropertyValue(ref feedbackModel, value);
    }

    public ICommand ImageTapCommand => new RelayCommand<ReactionModel>(ImageTapCmd);

    public ICommand SaveCommand => new RelayCommandAsync(SaveCmd);

    /// <summary>
    /// Any failure to load questions is reported and sends the user back, so the page never stays
    /// open without Feedback.
    /// </summary>
    public override async Task Initialize(object navigationData)
    {
      try
      {
        await ShowProgressDialog();

        // navigationData is compared through ToString(), so a Modules value or its name both
        // select the application questions; a null argument throws and leads to GoBack.
        if (navigationData.ToString().Equals(Modules.Application.ToString()))
        {
          Feedback = await feedbackService.GetQuestions(User.Security, Modules.Application);
        }
        else
        {
          Feedback = await feedbackService.GetQuestions(User.Security);
        }
      }
      catch (Exception ex)
      {
        SendException(ex);
        await NavigationService.GoBack();
      }
      finally
      {
        HideProgressDialog();
      }
    }

    private void ClearSelection()
    {
      foreach (var reaction in Feedback.Reactions)
      {
        reaction.ChangeImage = false;
        reaction.Selected = false;
      }
    }

    private async Task CloseCmd()
    {
      try
      {
        await ShowProgressDialog();
        AnalyticsSendEvent(Trace.TrackCommand, "Close Feedback");
        await NavigationService.GoBack();
      }
      catch (Exception ex)
      {
        SendException(ex);
      }
      finally
      {
        HideProgressDialog();
      }
    }

    /// <summary>
    /// Reactions form a scale: every reaction with a Value up to the tapped one gets the changed
    /// image, so tapping 3 of 5 lights 1 to 3. ClearSelection runs first so a lower tap removes the
    /// earlier highlight.
    /// </summary>
    private void ImageTapCmd(ReactionModel reaction)
    {
      ClearSelection();
      Feedback.CommentVisible = true;
      reaction.Selected = true;

      foreach (var item in Feedback.Reactions.Where(r => r.Value <= reaction.Value))
      {
        item.ChangeImage = true;
      }
    }

    private async Task SaveCmd()
    {
      try
      {
        await ShowProgressDialog();
        AnalyticsSendEvent(Trace.TrackCommand, "Save Feedback");
        await feedbackService.Save(User.Security, feedbackModel);
        await NavigationService.GoBack();
      }
      catch (Exception ex)
      {
        SendException(ex);
      }
      finally
      {
        HideProgressDialog();
      }
    }
  }
}
