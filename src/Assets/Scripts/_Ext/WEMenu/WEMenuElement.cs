/*
 * Base for menu parts: it shares a background material, a font and cube offset and scale, and has
 * a no-op refresh that subclasses override to update on each menu refresh.
 */
using UnityEngine;

public class WEMenuElement {
  protected static Material bg = APIGateway.UnityLoadMaterial( "MenuItemBG" );
  protected static Font font = APIGateway.UnityLoadFont( "LCDPHONE" );
  protected static Vector3 cb_offset = new Vector3( 0, 0, 0.03f );
  protected static Vector3 cb_scale = new Vector3( 0.4f, 0.1f, 0.02f );

  public virtual void refresh() { }
}
