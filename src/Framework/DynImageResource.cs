/*
 * Groups a loaded sprite with its resource, source URL and the Image components displaying it.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
public class DynImageResource
{
  public Resource res;
  public Sprite sprite;
  public string url;
  public List<Image> users = new List<Image>();
}
}
