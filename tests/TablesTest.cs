/*
 * Checks the tables the scene loads at start. It covers typed getters on the value table, the
 * defaults for unknown codes, decimal reading under a comma-decimal culture, and the stage table's
 * count and lookup by code.
 */
using System.Globalization;
using UnityEngine.SceneManagement;
using Xunit;

public class TablesTest : Scene
{
  [Fact]
  public void ValueTableGivesTypedValuesAndDefaultsForMissingCodes()
  {
    Assert.Equal(40, value_manager.getInt("maxStage"));
    Assert.Equal(48f, value_manager.getFloat("mapGap"));
    Assert.Equal(0.3m, value_manager.getDecimal("boostRefill"));
    Assert.Equal("clear", value_manager.getStr("leaderboard_clear"));
    Assert.True(value_manager.getBool("useBanner"));
    Assert.Equal(864000000000L, value_manager.getLong("timeSkinTicks"));

    Assert.Equal(0, value_manager.getInt("none"));
    Assert.Equal(0f, value_manager.getFloat("none"));
    Assert.Equal(0m, value_manager.getDecimal("none"));
    Assert.Equal(string.Empty, value_manager.getStr("none"));
    Assert.False(value_manager.getBool("none"));
    // A missing long defaults to 1, unlike the other getters, which give 0, empty or false.
    Assert.Equal(1L, value_manager.getLong("none"));

    CultureInfo culture = CultureInfo.CurrentCulture;
    // de-DE writes decimals with a comma, and reloading under it must still read boostRefill as
    // 0.3.
    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
    try
    {
      SceneManager.LoadScene("game");
      Assert.Equal(0.3m, value_manager.getDecimal("boostRefill"));
    }
    finally
    {
      // The culture is restored even on failure so later tests run under the usual one.
      CultureInfo.CurrentCulture = culture;
    }
  }

  [Fact]
  public void StageTableHoldsEveryStageByCode()
  {
    Assert.Equal(40, stage_manager.ar_stage.Count);
    // dic_stage is keyed by the code string, and each row keeps its own code column.
    Assert.Equal("40", stage_manager.dic_stage["40"]["code"]);
  }
}
