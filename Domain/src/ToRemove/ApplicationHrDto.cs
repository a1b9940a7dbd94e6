using Domain.Common;
using Domain.Hr;
using MediatR;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace Domain.ToRemove;


/// <summary>
/// Definition of one HR form field, nested through ChildrenElements to any depth.
/// </summary>
public class ApplicationHrItemDto
{
	/// <summary>
	/// A new Guid is generated for every instance, so two deserialized copies without a stored
	/// value differ.
	/// </summary>
	public Guid UniqueGuid { get; set; } = Guid.NewGuid();
	public bool Multivalue { get; set; }

	public string Name { get; set; }

	public string Mode { get; set; }


	public string DisplayedName { get; set; }
	/// <summary>
	/// Gets or sets a value indicating whether an empty element should be automatically initialized when creating a new application form.
	/// </summary>
	public bool AutoInitWhenEmpty { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the start and end dates of the application should be determined based on the elements on the application.
	/// </summary>
	public bool UseApplicationDates { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the dates should be hidden when creating a new application.
	/// </summary>
	public bool HideDatesOnApplication { get; set; }
	/// <summary>
	/// Gets or sets a value indicating whether adding new elements should be blocked when creating a new application.
	/// </summary>
	public bool BlockAddingElements { get; set; }
	/// <summary>
	/// Gets or sets a value indicating whether the copying of attachment definitions should be allowed.
	/// </summary>
	public bool AllowCopyAttachment { get; set; }
	public string PrintName { get; set; }
	public string DecimalPipe { get; set; }
	public Domain.Hr.ComponentValueType ValueType { get; set; }
	public bool Currency { get; set; }
	public bool PresentHoursAndMinutes { get; set; }
	public bool Procent { get; set; }
	public bool AllowQuickDictElementAdd { get; set; }
	public bool Required { get; set; }
	public bool NewLine { get; set; }
	public int ElementId { get; set; }

	public int? ParentId { get; set; }
	public int? HrComponentDictionaryId { get; set; }
	public bool SetDefaultValue { get; set; }

	public string Description { get; set; }

	public string DisplayedStartDateName { get; set; }

	public string DisplayedEndDateName { get; set; }

	/// <summary>
	/// Initialized empty so callers can add children without a null check.
	/// </summary>
	public IList<ApplicationHrItemDto> ChildrenElements { get; set; } = new List<ApplicationHrItemDto>();



	public bool Hidden { get; set; }


	public bool Synchronized { get; set; }

	public bool EnablesDependentElements { get; set; }


	/// <summary>
	/// Flags for which edits are allowed on the element; all default to false.
	/// </summary>
	public record AllowedOperationTypes
	{
		public bool Add { get; init; }

		public bool Update { get; init; }

		public bool Delete { get; init; }

	};

	public AllowedOperationTypes AllowedOperations { get; set; }

	public ComponentValue<int> MockValue { get; set; }

	/// <summary>
	/// Starts empty rather than null, as do RatingDescription and ChildrenElements.
	/// </summary>
	public IList<ComponentValue<int>> DefaultValues { get; set; } = new List<ComponentValue<int>>();

	public AttachmentDefinitionResource? Attachment { get; set; }

	public IList<string> RatingDescription { get; set; } = new List<string>();

    public int Id { get; set; }
}

/// <summary>
/// Null members are left out of Newtonsoft.Json output; System.Text.Json does not read this
/// attribute.
/// </summary>
[JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
public class ComponentValue<TKey>
{
	public TKey Key { get; set; }

	public int Id { get; set; }
	public int? R2MedicalExamId { get; set; }

	public string Value { get; set; }

	public int? ParentId { get; set; }

	/// <summary>
	/// Both indexes stay null unless set explicitly.
	/// </summary>
	public int? ValueIndex { get; set; } = default;
	public int? DataIndex { get; set; } = default;

	public Guid? Guid { get; set; }

	public UnixTimestamp? StartDate { get; set; }


	public UnixTimestamp? EndDate { get; set; }

	public bool ShowDatesInHrData { get; set; } // prezentacja danych z tego komponentu w danych pracownika




	public bool PresentHoursAndMinutes { get; set; }

	public string DecimalPipeFormat { get; set; }

	public bool DecimalSeparatorSpace { get; set; }


	public bool Currency { get; set; }


	public bool Procent { get; set; }

	public bool SumMultiValueAmounts { get; set; }

	public ComponentValueType ValueType { get; set; }


	public List<GroupedData> GroupedData { get; set; }

}

public class GroupedData
{
	/// <summary>
	/// Dates are stored as already formatted strings and the Guid as its string form, so these
	/// values are not parsed back here.
	/// </summary>
	public GroupedData(string startDate, string endDate, Guid guid, int valueIndex)
	{
		StartDate = startDate;
		EndDate = endDate;
		Guid = guid.ToString();
		ValueIndex = valueIndex;
	}


	public string StartDate { get; set; }

	public string EndDate { get; set; }

	public string Guid { get; set; }

	public int ValueIndex { get; set; }

	/// <summary>
	/// Colors are not set by the constructor and stay null until assigned.
	/// </summary>
	public string Color { get; set; }

	public string StartDateColor { get; set; }

	public string EndDateColor { get; set; }
}
