/*
 * A PrimaryView with no members of its own; everything is inherited.
 */
using Braravex.Engine.UI;

namespace Braravex.SN.UI {

  public class SavefileView : PrimaryView {
  }
}
