/*
 * Gives a form a presenter of type TPresenter, resolved lazily on first use through
 * IoC.ResolvePresenter with the form passed in, then cached.
 */
using System.Windows.Forms;
using Mivolin.Common.Utility;
using Mivolin.Integ.Presenters;
using System.Diagnostics.CodeAnalysis;

namespace Mivolin.Integ.UI
{
  [CoverageEx]
  public class PresentedForm<TPresenter> : Form
    where TPresenter : class
  {
    /// <summary>
    /// Stays null until Presenter is first read.
    /// </summary>
    private TPresenter _presenter;

    public PresentedForm()
    {
      StartPosition = FormStartPosition.CenterScreen;
    }

    protected TPresenter Presenter
    {
      get
      {
        // Resolves only while the cached value is null, so later reads return the same instance; a
        // null result is retried on the next read.
        if (_presenter == null)
          _presenter = IoC.ResolvePresenter<TPresenter>(this);
        
        return _presenter;
      }
    }
  }

  // Need to do this so the VS2010 designer will work correctly with System.Windows.Forms.Form 
  public class TerminalAdapterMainFormBaseClassToMakeDesignerWork : PresentedForm<MainPresenter>
  {
  }
}
