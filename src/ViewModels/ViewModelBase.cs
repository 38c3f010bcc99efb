/*
 * Common ReactiveObject base that gives view models property-change notification.
 */
using ReactiveUI;

namespace EduControl.ViewModels
{
    public class ViewModelBase : ReactiveObject
    {
    }
}
