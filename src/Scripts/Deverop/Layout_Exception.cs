/*
 * Declares no members; all of its layout behaviour comes from L4_LayoutController.
 */
using UnityEngine;

public class Layout_Exception : L4_LayoutController
{
}
