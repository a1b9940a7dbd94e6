/*
 * Tracks a company's progress through a step-by-step setup wizard, with creation and last-update
 * times and optional structure JSON.
 */
using Domain.Enums;

namespace Domain;

public class Wizard
{
	public int Id { get; set; }

	public WizardStep Step { get; set; }

	public DateTime LastUpdateDate { get; set; }
	public DateTime CreatedDate { get; set; }

	public Guid CompanyId { get; set; }
	public Company Company { get; set; }

	public Wizard()
	{
		// Both timestamps start from the same DateTime.Now value.
		LastUpdateDate = CreatedDate = DateTime.Now;
	}

	public void Complete()
	{
		UpdateLastUpdateField();
		Step = WizardStep.Completed;
	}

	public void UpdateLastUpdateField()
	{
		LastUpdateDate = DateTime.Now;
	}

	/// <summary>
	/// Moves Step to the next underlying enum value. Complete sets Completed directly and refreshes
	/// LastUpdateDate, which this method does not do.
	/// </summary>
	public void IncrementStep()
	{
		var step = Step;
		Step = ++step;
	}

    public string? StructureJson { get; set; }
}
