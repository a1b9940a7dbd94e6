/*
 * Groups additional field values under one Id; record equality compares the Values sequence by
 * reference, not by its contents.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.Resources.DTO;

public sealed record ResourceAdditionalValuesViewModel(int Id, IEnumerable<AdditionalFieldValueViewModel> Values);
