/*
 * Shared helpers: a platform check that separates phone builds from others, and two overloads that
 * turn a pony's appearance indices into one "|"-separated string of slot and asset-name pairs, led
 * by "pony".
 */
using UnityEngine;

public static class PWUtilities
{
  public static bool IsMobile()
  {
    // Only the iPhone and Android players count; the editor and desktop players return false.
    if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
    {
      return true;
    }
    return false;
  }


  /// <summary>
  /// Blanket, cilia, glasses and tattoo are left out at -1 or less, eye is fixed, and cilia's value
  /// only decides presence. Blanket 2, fur 3, hair 1, tail 4 and the rest -1 give
  /// "pony|blanket|pony_blanket_0-2|eye|pony_eye_0-0|fur|pony_fur_0-3|hair|pony_hair_1|tail|pony_tail_4".
  /// </summary>
  public static string CreateCustomizedPonyLook(Pony pony)
  {
    string blanket;
    string cilia;
    string eye;
    string fur;
    string glasses;
    string hair;
    string tail;
    string tattoo;
    if (pony.blanket > -1)
      blanket = "|blanket|pony_blanket_0-" + pony.blanket;
    else
      blanket = "";
    if (pony.cilia > -1)
      cilia = "|cilia|pony_cilia_0";
    else
      cilia = "";
    eye = "|eye|pony_eye_0-0";
    fur = "|fur|pony_fur_0-" + pony.fur;
    if (pony.glasses > -1)
      glasses = "|glasses|pony_glasses_" + pony.glasses;
    else
      glasses = "";
    hair = "|hair|pony_hair_" + pony.hair;
    tail = "|tail|pony_tail_" + pony.tail;
    if (pony.tattoo > -1)
      tattoo = "|tattoo|pony_tattoo_0-" + pony.tattoo;
    else
      tattoo = "";

    return "pony" + blanket + cilia + eye + fur + glasses + hair + tail + tattoo;
  }

  /// <summary>
  /// Unlike the Pony overload, only the blanket can be absent: cilia is always written, and a
  /// negative glasses or tattoo value falls back to pony_glasses_0 or pony_tattoo_0-0.
  /// </summary>
  public static string CreateCustomizedPonyLook(PonyAI pony)
  {
    string blanket;
    string cilia;
    string eye;
    string fur;
    string glasses;
    string hair;
    string tail;
    string tattoo;
    if (pony.blanket > -1)
      blanket = "|blanket|pony_blanket_0-" + pony.blanket;
    else
      blanket = "";
    if (pony.cilia > -1)
      cilia = "|cilia|pony_cilia_0";
    else
      cilia = "|cilia|pony_cilia_0";
    eye = "|eye|pony_eye_0-0";
    fur = "|fur|pony_fur_0-" + pony.fur;
    if (pony.glasses > -1)
      glasses = "|glasses|pony_glasses_" + pony.glasses;
    else
      glasses = "|glasses|pony_glasses_0";
    hair = "|hair|pony_hair_" + pony.hair;
    tail = "|tail|pony_tail_" + pony.tail;
    if (pony.tattoo >= 0)
      tattoo = "|tattoo|pony_tattoo_0-" + pony.tattoo;
    else
      tattoo = "|tattoo|pony_tattoo_0-0";

    return "pony" + blanket + cilia + eye + fur + glasses + hair + tail + tattoo;
  }
}
