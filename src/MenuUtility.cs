/*
 * Builds and lays out the selection screens: per-player character and vehicle selectors in a
 * two-by-two pattern, and a grid of character or vehicle options. The grid's size, scale and
 * offset depend on the build's MobileGameVersion and on whether the current menu is VehicleSelect.
 * The option builders first point each human player's input at the option matching their saved
 * choice. A fresh grid is made only when none exists, and each button then gets wrap-around
 * neighbours that skip locked and missing cells. A MobileGameVersion outside the three handled
 * values makes the layout properties throw.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public static class MenuUtility
{
  /// <summary>
  /// Option spacings are multiplied by OPTION_SCALE; player spacings are used unscaled.
  /// </summary>
  private const float OPTION_HORIZONTAL_SPACING = 35f;
  private const float OPTION_VERTICAL_SPACING = 38.5f;
  
  private const float PLAYER_HORIZONTAL_SPACING = 58f;
  private const float PLAYER_VERTICAL_SPACING = 65f;

  private static int CHARACTER_OPTION_COUNT
  {
    get
    {
      switch (Prefs.VERSION_TYPE)
      {
        case MobileGameVersion.Lite:
          return 4;
        case MobileGameVersion.Release:
          return 6;
        case MobileGameVersion.Premium:
          return 10;
        default:
          throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
      }
    }
  }
  
  private static int VEHICLE_OPTION_COUNT
  {
    get
    {
      switch (Prefs.VERSION_TYPE)
      {
        case MobileGameVersion.Lite:
          return 1;
        case MobileGameVersion.Release:
          return 5;
        case MobileGameVersion.Premium:
          return 10;
        default:
          throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
      }
    }
  }

  /// <summary>
  /// Row length and row count bound the grid, and the option count cuts it short. Release vehicles
  /// fill 3 then 2 cells of two rows of 3, Lite vehicles a single cell, and Premium a 5 by 2 grid.
  /// These properties read the current menu, so a vehicle grid must be built while the menu is
  /// VehicleSelect.
  /// </summary>
  private static int OPTION_ROW_LENGTH
  {
    get
    {
      if (PersistentData.Sing.Menu == Menus.VehicleSelect)
      {
        switch (Prefs.VERSION_TYPE)
        {
          case MobileGameVersion.Lite:
            return 1;
          case MobileGameVersion.Release:
            return 3;
          case MobileGameVersion.Premium:
            return 5;
          default:
            throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
        }  
      }
      switch (Prefs.VERSION_TYPE)
      {
        case MobileGameVersion.Lite:
          return 2;
        case MobileGameVersion.Release:
          return 3;
        case MobileGameVersion.Premium:
          return 5;
        default:
          throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
      }
    }
  }
  
  private static int OPTION_ROW_COUNT
  {
    get
    {
      if (PersistentData.Sing.Menu == Menus.VehicleSelect)
      {
        switch (Prefs.VERSION_TYPE)
        {
          case MobileGameVersion.Lite:
            return 1;
          case MobileGameVersion.Release:
            return 2;
          case MobileGameVersion.Premium:
            return 2;
          default:
            throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
        }  
      }
      switch (Prefs.VERSION_TYPE)
      {
        case MobileGameVersion.Lite:
          return 2;
        case MobileGameVersion.Release:
          return 2;
        case MobileGameVersion.Premium:
          return 2;
        default:
          throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
      }
    }
  }

  private static float OPTION_SCALE
  {
      get
      {
          if (PersistentData.Sing.Menu == Menus.VehicleSelect)
          {
              switch (Prefs.VERSION_TYPE)
              {
                  case MobileGameVersion.Lite:
                      return 1.5f;
                  case MobileGameVersion.Release:
                      return 1.5f;
                  case MobileGameVersion.Premium:
                      return 1.15f;
                  default:
                      throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
              }
          }
          switch (Prefs.VERSION_TYPE)
          {
              case MobileGameVersion.Lite:
                  return 1.5f;
              case MobileGameVersion.Release:
                  return 1.5f;
              case MobileGameVersion.Premium:
                  return 1.15f;
              default:
                  throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
          }
      }
  }

  /// <summary>
  /// Shifts the whole grid along x after ArrangeOption's column spacing. For example, Release
  /// characters at scale 1.5 move 52.5 right, and Premium vehicles at 1.15 move 20.125 left.
  /// </summary>
  private static float OPTION_HORIZONTAL_OFFSET
  {
    get
    {
      if (PersistentData.Sing.Menu == Menus.VehicleSelect)
      {
        switch (Prefs.VERSION_TYPE)
        {
          case MobileGameVersion.Lite:
            return 0f;
          case MobileGameVersion.Release:
            return OPTION_HORIZONTAL_SPACING * OPTION_SCALE * 0.5f;
          case MobileGameVersion.Premium:
            return (-OPTION_HORIZONTAL_SPACING) * OPTION_SCALE * 0.5f;
          default:
            throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
        }  
      }
      switch (Prefs.VERSION_TYPE)
      {
        case MobileGameVersion.Lite:
          return OPTION_HORIZONTAL_SPACING * OPTION_SCALE;
        case MobileGameVersion.Release:
          return OPTION_HORIZONTAL_SPACING * OPTION_SCALE;
        case MobileGameVersion.Premium:
          return 0f;
        default:
          throw new InvalidOperationException("Invalid version type " + Prefs.VERSION_TYPE);
      }
    }
  }

  /// <summary>
  /// Maps a grid index to a character; both orders share their first four entries and differ after
  /// that. Any i outside 0 to 9 throws IndexOutOfRangeException.
  /// </summary>
  public static Character GetOrderedCharacter(int i) {
    Character first;
    Character second;
    Character third;
    Character fourth;
    Character fifth;
    Character sixth;
    Character seventh;
    Character eighth;
    Character ninth;
    Character tenth;
    if(Prefs.VERSION_TYPE == MobileGameVersion.Premium) {
      first = Character.HelloKitty;
      second = Character.Keroppi;
      third = Character.BadtzMaru;
      fourth = Character.Cinnamoroll;
      fifth = Character.MyMelody;
      sixth = Character.Kuromi;
      seventh = Character.Purin;
      eighth = Character.Hangyodon;
      ninth = Character.TuxedoSam;
      tenth = Character.Chococat;
    } else {
      first = Character.HelloKitty;
      second = Character.Keroppi;
      third = Character.BadtzMaru;
      fourth = Character.Cinnamoroll;
      fifth = Character.Purin;
      sixth = Character.Hangyodon;
      seventh = Character.TuxedoSam;
      eighth = Character.Chococat;
      ninth = Character.MyMelody;
      tenth = Character.Kuromi;
    }
    return new Character[] { first, second, third, fourth, fifth, sixth, seventh, eighth, ninth, tenth }[i];
  }

  public static void InstantiatePlayers(CharacterCostumeSelection playerPrefab, GameObject parent)
  {
    // Adventure selectors are left alone; the rest are reused in their new slots.
    var existingInstances = UnityEngine.Object.FindObjectsOfType(typeof(CharacterCostumeSelection))
            .Cast<CharacterCostumeSelection>().Where(c => !c.isAdventure).ToList();
    var playerCount = PersistentData.Sing.players.Count(p => p.type == PlayerType.Human);
    foreach (var existing in existingInstances)
    {
      // player is zero-based, so with two humans the selectors for players 2 and up are destroyed.
      // Destroy is deferred, so they stay in the list, but they never match a slot below
      // playerCount in the loop further down.
      if (existing.player + 1 > playerCount)
      {
        UnityEngine.Object.Destroy(existing.gameObject);
        continue;
      }
      existing.GetComponents<iTween>().ForEach(UnityEngine.Object.DestroyImmediate);
      existing.transform.parent = parent.transform;
      // The old position is recorded before ArrangePlayer moves the object. MoveFrom then animates
      // from it to the new slot over half a second, so a change in player count slides the
      // selectors into place.
      var pos = existing.transform.localPosition;
      ArrangePlayer(playerCount, existing.player, existing.gameObject, true);
      existing.gameObject.MoveFrom(pos, 0.5f, 0f);
      existing.state = ModelDisplay.MenuState.ModelSelect;
    }
    // Reused selectors keep their slots; a new one is built for each human player without one.
    for (var i = 0; i < playerCount; i++) {
      if (existingInstances.Any(e => e.player == i))
        continue;
      var pInstance = playerPrefab.InstantiateToParentLocal(parent.transform);
      pInstance.player = i;
      ArrangePlayer(playerCount, i, pInstance.gameObject, true);
    }
  }

  public static void InstantiateVehicles(CharacterVehicleSelection vehiclePrefab, GameObject parent)
  {
    // Unlike the character version, no adventure filter is applied here.
    var existingInstances = UnityEngine.Object.FindObjectsOfType(typeof(CharacterVehicleSelection));
    var playerCount = PersistentData.Sing.players.Count(p => p.type == PlayerType.Human);
    foreach (CharacterVehicleSelection existing in existingInstances)
    {
      if (existing.player + 1 > playerCount)
      {
        UnityEngine.Object.Destroy(existing.gameObject);
        continue;
      }
      existing.GetComponents<iTween>().ForEach(UnityEngine.Object.DestroyImmediate);
      existing.transform.parent = parent.transform;
      var pos = existing.transform.localPosition;
      ArrangePlayer(playerCount, existing.player, existing.gameObject, false);
      existing.gameObject.MoveFrom(pos, 0.5f, 0f);
      existing.state = ModelDisplay.MenuState.ModelSelect;
    }
    for (int i = 0; i < playerCount; i++)
    {
      if (existingInstances.Cast<CharacterVehicleSelection>().Any(e => e.player == i))
        continue;
      var pInstance = vehiclePrefab.InstantiateToParentLocal(parent.transform);
      pInstance.player = i;
      ArrangePlayer(playerCount, i, pInstance.gameObject, false);
    }
  }

  /// <summary>
  /// Places slot index+1 around the parent's origin. With four players, slot 1 sits at (-58, 65), 2
  /// at (58, 65), 3 at (-58, -65) and 4 at (58, -65). With three players, the third is centred at
  /// (0, -65), and two players sit at (-58, 0) and (58, 0). A lone character selector drops to y
  /// -32.5, while a lone vehicle selector stays at the origin.
  /// </summary>
  private static void ArrangePlayer(int num, int index, GameObject obj, bool isCharacter)
  {
    var i = index + 1;
    obj.transform.localPosition = Vector3.zero;
    if (num > 1){
      if (!(num == 3 && i == 3))
      {
        obj.transform.localPosition += Vector3.right * PLAYER_HORIZONTAL_SPACING * (i % 2 == 0 ? 1 : -1);  
      }
    }
    if (num > 2)
      obj.transform.localPosition += Vector3.up * PLAYER_VERTICAL_SPACING * (i > 2 ? -1 : 1);
    else if (num == 1 && isCharacter)
      obj.transform.localPosition += Vector3.up * PLAYER_VERTICAL_SPACING * -0.5f;
  }

  public static void InstantiateVehicleOptions(VehicleOption vehiclePrefab, GameObject parent)
  {
    // When options already exist, each human player's input is pointed at the unlocked option
    // matching their vehicle for the current VehicleMode, and nothing is rebuilt.
    var existingInstances = UnityEngine.Object.FindObjectsOfType(typeof(VehicleOption));
    PersistentData data = PersistentData.Sing;
    for (int i = 0; i < data.HumanPlayers.Count; i++)
    {
      foreach (VehicleOption opt in existingInstances)
      {
        if (data.players[i].playerVehicles[data.VehicleMode] != opt.vehicle || opt.locked)
          continue;
        var mInput = (MultiInputController)UnityEngine.Object.FindObjectOfType(typeof(MultiInputController));
        mInput.SetSelection(i, opt.GetComponent<MultiInputButton>());
      }
    }
    if (existingInstances.Any())
      return;
    List<List<MultiInputButton>> buttonRows = new List<List<MultiInputButton>>();
    for(int row = 0; row < OPTION_ROW_COUNT; row++) {
      buttonRows.Add(new List<MultiInputButton>());
      for (int i = 0; i < OPTION_ROW_LENGTH; i++)
      {
        // Cells are numbered row by row; once index reaches the option count the row ends, so the
        // last row may be short or empty.
        int index = i + row * OPTION_ROW_LENGTH;
        if (index >= VEHICLE_OPTION_COUNT) break;
        VehicleOption opt = vehiclePrefab.InstantiateToParentLocal(parent.transform);
        MultiInputButton button = opt.GetComponent<MultiInputButton>();
        buttonRows[row].Add(button);
        // Indices greater than the VehicleDesign value count minus two become locked Other
        // placeholders. The rest map to VehicleDesign by number and get their lock from
        // StarUtility.
        if (index > Enum.GetValues(typeof(VehicleDesign)).Length - 2)
        {
          opt.locked = true;
          opt.vehicle = VehicleDesign.Other;
        }
        else
        {
          opt.vehicle = (VehicleDesign) index;
          opt.locked = StarUtility.DetermineVehicleLock(index, opt);
        }
        // A freshly built, unlocked option matching a player's saved vehicle becomes that player's
        // selection.
        for (int j = 0; j < data.HumanPlayers.Count; j++)
        {
          if (data.players[j].playerVehicles[data.VehicleMode] != opt.vehicle || opt.locked)
            continue;
          var mInput = (MultiInputController)UnityEngine.Object.FindObjectOfType(typeof(MultiInputController));
          mInput.SetSelection(j, button);
        }
        ArrangeOption(row, i, opt.gameObject);
      }
    }
    // Neighbours are assigned only after every row is built, since the links cross rows.
    AssignNavigationParams(buttonRows, false);
  }

  public static void InstantiateCharacterOptions(CharacterOption characterPrefab, GameObject parent)
  {
    var existingInstances = UnityEngine.Object.FindObjectsOfType(typeof(CharacterOption));
    PersistentData data = PersistentData.Sing;
    for (int i = 0; i < data.HumanPlayers.Count; i++)
    {
      foreach (CharacterOption opt in existingInstances)
      {
        if (data.players[i].Character != opt.character || opt.locked)
          continue;
        var mInput = (MultiInputController)UnityEngine.Object.FindObjectOfType(typeof(MultiInputController));
        mInput.SetSelection(i, opt.GetComponent<MultiInputButton>());
      }
    }
    if (existingInstances.Any())
      return;
    List<List<MultiInputButton>> buttonRows = new List<List<MultiInputButton>>();
    for(int row = 0; row < OPTION_ROW_COUNT; row++) {
      buttonRows.Add(new List<MultiInputButton>());
      for (int i = 0; i < OPTION_ROW_LENGTH; i++)
      {
        int index = i + row * OPTION_ROW_LENGTH;
        if (index >= CHARACTER_OPTION_COUNT) break;
        CharacterOption opt = characterPrefab.InstantiateToParentLocal(parent.transform);
        MultiInputButton button = opt.GetComponent<MultiInputButton>();
        buttonRows[row].Add(button);
        // The same placeholder rule applies against the Character enum. Unlocked cells take their
        // character from GetOrderedCharacter, and the lock check receives that character's enum
        // number rather than the grid index.
        if (index > Enum.GetValues(typeof(Character)).Length - 2)
        {
          opt.locked = true;
          opt.character = Character.Other;
        }
        else
        {
          opt.character = GetOrderedCharacter(index);
          opt.locked = StarUtility.DetermineCharacterLock((int)GetOrderedCharacter(index), opt);
        }
        for (int j = 0; j < data.HumanPlayers.Count; j++)
        {
          if (data.players[j].Character != opt.character || opt.locked)
            continue;
          var mInput = (MultiInputController)UnityEngine.Object.FindObjectOfType(typeof(MultiInputController));
          mInput.SetSelection(j, button);
        }
        ArrangeOption(row, i, opt.gameObject);
      }
    }
    AssignNavigationParams(buttonRows, true);
  }

  /// <summary>
  /// Each button gets up, down, right and left neighbours by scanning outward with wrap-around and
  /// taking the first present, unlocked cell. The last candidate in each scan is the button itself,
  /// so a lone unlocked cell points at itself, and a fully locked or missing line leaves that
  /// direction unset. Locked buttons still receive neighbours.
  /// </summary>
  private static void AssignNavigationParams(List<List<MultiInputButton>> buttonRows, bool isCharacterNav)
  {
    for (int row = 0; row < OPTION_ROW_COUNT; row++)
    {
      // Cells missing from a short last row are skipped, here and as neighbours.
      for (int i = 0; i < buttonRows[row].Count; i++)
      {
        MultiInputButton button = buttonRows[row][i];
        for (int j = 0; j < OPTION_ROW_COUNT; j++)
        {
          // Up scans rows row+1, row+2 and so on, wrapping. With two rows, ArrangeOption puts row
          // 1 below row 0, and both up and down try the other row first. For example, column 2 of
          // a 3-plus-2 vehicle grid finds no cell there and falls back to itself.
          var checkTop = buttonRows[(row + 1 + j) % OPTION_ROW_COUNT].ElementAtOrDefault(i);
          if (checkTop == null || checkTop.GetComponent<Option>().locked)
            continue;
          button.selectOnUp = checkTop;
          break;
        }
        for (int j = 0; j < OPTION_ROW_COUNT; j++)
        {
          // C# % keeps the sign of the dividend, so row 0 with j 0 gives -1, corrected to the last
          // row.
          int index = (row - 1 - j) % OPTION_ROW_COUNT;
          if (index < 0)
            index += OPTION_ROW_COUNT;
          var checkBottom = buttonRows[index].ElementAtOrDefault(i);
          if (checkBottom == null || checkBottom.GetComponent<Option>().locked)
            continue;
          button.selectOnDown = checkBottom;
          break;
        }
        var rowLength = buttonRows[row].Count;
        for (int j = 0; j < rowLength; j++)
        {
          // In a row of 3, column 2 tries column 0, then 1, then itself.
          var checkRight = buttonRows[row][(i + 1 + j) % rowLength];
          if (checkRight.GetComponent<Option>().locked)
            continue;
          button.selectOnRight = checkRight;
          break;
        }
        for (int j = 0; j < rowLength; j++)
        {
          int index = (i - 1 - j) % rowLength;
          if (index < 0)
            index += rowLength;
          var checkLeft = buttonRows[row][index];
          if (checkLeft.GetComponent<Option>().locked)
            continue;
          button.selectOnLeft = checkLeft;
          break;
        }
      }
    }
  }

  /// <summary>
  /// Column c sits at x = 2c × 35 × scale plus the offset, and row r at y = -(2r - rows/2) × 38.5 ×
  /// scale. For Release characters at scale 1.5, the columns fall at 52.5, 157.5 and 262.5 and the
  /// rows at 57.75 and -57.75.
  /// </summary>
  private static void ArrangeOption(int row, int column, GameObject obj)
  {
    obj.transform.localScale = OPTION_SCALE * Vector3.one;
    obj.transform.localPosition = -(row*2 - OPTION_ROW_COUNT*0.5f)*Vector3.up*OPTION_VERTICAL_SPACING*OPTION_SCALE
            + column*2*Vector3.right*OPTION_HORIZONTAL_SPACING*OPTION_SCALE;
    obj.transform.localPosition += new Vector3(OPTION_HORIZONTAL_OFFSET, 0f, 0f);
  }
}
