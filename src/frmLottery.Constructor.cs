/*
 * Creates the window type's shared static state once, before first use: an empty egg list and a
 * routed command that all instances share.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO.Ports;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;

namespace EggLottery
{
  public partial class frmLottery : Window
  {
    static frmLottery()
    {
      // Starting with an empty list rather than null means readers can enumerate EggList safely
      // before anything is added.
      EggList = new List<EggData>();
      PrintVoucherCmd = new RoutedCommand();
    }
  }
}
