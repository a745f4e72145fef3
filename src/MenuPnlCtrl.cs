/*
 * Menu panel that adds nothing to PnlBase and inherits its show, hide and close behaviour.
 */
using UnityEngine;

public class MenuPnlCtrl : PnlBase
{
}
