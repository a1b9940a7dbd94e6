/*
 * Carries the input for creating an HR component: naming and display flags, the value type, an
 * optional parent group, an element link and rating settings. The public parameterless constructor
 * serves binding, while the static CreateTest overloads build instances through private
 * constructors that fill the three required text fields.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Hr;

namespace Domain;

public class CreateHrComponentViewModel
{
  [Required, StringValidator] public string Name { get; set; }
  public string Mode { get; set; }
  [Required, StringValidator] public string Description { get; set; }
  [Required, StringValidator] public string PrintDescription { get; set; }
  public bool Currency { get; set; }
  public bool PresentHoursAndMinutes { get; set; }
  public bool Procent { get; set; }
  public bool SkipRoles { get; set; }
  public HrComponentType Type { get; set; }
  public int? GroupedComponentId { get; set; }
  public string DecimalPipe { get; set; }
  public bool AllowQuickDictElementAdd { get; set; }
  public bool TranslateValues { get; set; }
  public bool VisibleInContactList { get; set; }
  public bool VisibleInUserDetails { get; set; }

  public bool Multivalue { get; set; }
  public bool SumMultivalueAmounts { get; set; }
  public bool ShowDatesInHrData { get; set; }
  public bool DecimalSeparatorSpace { get; set; }
  public string StartDateName { get; set; }
  public string EndDateName { get; set; }
  public ComponentValueType ValueType { get; set; }

  public int? ElementId { get; set; }
  public IList<string> RatingDescription { get; set; } = new List<string>();
  public int RatingRange { get; set; }

  public CreateHrComponentViewModel()
  {

  }
  /// <summary>
  /// Uses one name for Name, Description and PrintDescription, so all three required text fields
  /// are set.
  /// </summary>
  private CreateHrComponentViewModel(string name)
  {
    Name = name;
    Description = name;
    PrintDescription = name;
  }
  /// <summary>
  /// Chains to the name constructor with a fresh GUID string, so each call gets a distinct name,
  /// then records the element id.
  /// </summary>
  private CreateHrComponentViewModel(int elementId) : this(Guid.NewGuid().ToString()) => ElementId = elementId;

  /// <summary>
  /// Defaults to HrComponentType.Element and ComponentValueType.Napis and forwards to the fuller
  /// overload.
  /// </summary>
  public static CreateHrComponentViewModel CreateTest(string name, int? parent = null)
    => CreateTest(name, HrComponentType.Element, ComponentValueType.Napis, parent);
  public static CreateHrComponentViewModel CreateTest(string name, HrComponentType type, ComponentValueType valueType, int? parent = null)
    => new(name) { GroupedComponentId = parent, ValueType = valueType, Type = type };
  /// <summary>
  /// Leaves the value type and the parent at their defaults; beyond the generated name, only Type
  /// and the element id are set.
  /// </summary>
  public static CreateHrComponentViewModel CreateTest(int elementId, HrComponentType type)
    => new(elementId) { Type = type };
}
