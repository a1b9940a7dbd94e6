#pragma warning disable CS8981
namespace ePracownik.Migrations{using System;using Microsoft.EntityFrameworkCore;using Microsoft.EntityFrameworkCore.Infrastructure;using Microsoft.EntityFrameworkCore.Metadata;using Microsoft.EntityFrameworkCore.Migrations;using Persistence.Database;
[DbContext(typeof(AppDbContext))]
[Migration("20250110155826_AdditionalCountryCurrencies")]
partial class AdditionalCountryCurrencies{
/// <inheritdoc />
protected override void BuildTargetModel(ModelBuilder modelBuilder){
#pragma warning disable 612, 618
 modelBuilder.HasAnnotation("ProductVersion","8.0.10").HasAnnotation("Relational:MaxIdentifierLength",128);SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);
SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder,0L,1);

modelBuilder.Entity("Domain.GlobalAggregates.Address.Country",b=>
{
b.Property<Guid>("Id")
.ValueGeneratedOnAdd()
.HasColumnType("uniqueidentifier");

b.Property<Guid>("CurrencyId")
.HasColumnType("uniqueidentifier");

b.Property<DateTime>("EditDate")
.HasColumnType("datetime2");

b.Property<bool>("IsDefaultInUnionCountry")
.HasColumnType("bit");

b.Property<string>("Symbol")
.IsRequired()
.HasMaxLength(3)
.HasColumnType("nvarchar(3)");

b.HasKey("Id");

b.HasIndex("CurrencyId");

b.ToTable("Countries");

b.HasData(
                    new
                    {
                        Id = new Guid("9996b5a6-f34c-40c9-b82a-a84fc2c87faf"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ARS"
                    },
                    new
                    {
                        Id = new Guid("ec355fdd-ff3e-4f31-abaa-b6042fc7995d"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "AUD"
                    },
                    new
                    {
                        Id = new Guid("da58da6a-2e86-49de-bebd-7ec0029b7d7f"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CHF"
                    },
                    new
                    {
                        Id = new Guid("87b8623f-3615-4db7-a9b6-a5aaacaad611"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CAD"
                    },
                    new
                    {
                        Id = new Guid("e3fa66ea-44ca-4fba-be11-aec8c15614da"),
                        CurrencyId = new Guid("a322cb10-b6f9-45de-bddd-7091f9c6f743"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "HKD"
                    },
                    new
                    {
                        Id = new Guid("71c39556-453f-484a-90e5-aefb928af322"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LVL"
                    },
                    new
                    {
                        Id = new Guid("f17b7837-0ebd-4c75-9de9-beef40495d4d"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "EST"
                    },
                    new
                    {
                        Id = new Guid("84e3f854-47eb-4d68-b87f-befd0c8c1076"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SGD"
                    },
                    new
                    {
                        Id = new Guid("7473f9cd-e2b6-40c6-9535-d1166ec23a76"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "JPY"
                    },
                    new
                    {
                        Id = new Guid("dac711ca-dc5b-4658-b747-d138870d6fa4"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "NZD"
                    },
                    new
                    {
                        Id = new Guid("6475fa04-dee0-43dd-8c5d-fd4d69e52499"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SEK"
                    },
                    new
                    {
                        Id = new Guid("9501ef6d-3f05-4a10-9b75-06b80ea87d2f"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "NOK"
                    },
                    new
                    {
                        Id = new Guid("8f221262-ae03-46ea-83ae-073ddd359863"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "DKK"
                    },
                    new
                    {
                        Id = new Guid("6e92c557-8ad0-4e28-b7ff-0ad520ed5b31"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LTL"
                    },
                    new
                    {
                        Id = new Guid("d8745ac4-d55b-4da3-9156-0f525b6002cb"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CNY"
                    },
                    new
                    {
                        Id = new Guid("fcd3c495-8daa-4a36-964a-11a358dc3957"),
                        CurrencyId = new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "USD"
                    },
                    new
                    {
                        Id = new Guid("efd41b6a-c33b-4aed-bb9d-1ba66e01655e"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SKK"
                    },
                    new
                    {
                        Id = new Guid("942a099a-1f43-4524-ae0b-1e31028027bc"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "NLG"
                    },
                    new
                    {
                        Id = new Guid("b853d456-6562-4fe9-a2b5-20c808c9e895"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "DEM"
                    },
                    new
                    {
                        Id = new Guid("322f362c-fc20-4736-bf71-215e604d0ef4"),
                        CurrencyId = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SIT"
                    },
                    new
                    {
                        Id = new Guid("e45f2dc1-4f98-498a-92e6-222bc5396737"),
                        CurrencyId = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MAD"
                    },
                    new
                    {
                        Id = new Guid("d93f3b4d-b5f5-4fd7-907f-225cbf693c0f"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "IRR"
                    },
                    new
                    {
                        Id = new Guid("6a512a74-e814-4cf2-9162-2477ad0f68a9"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BGL"
                    },
                    new
                    {
                        Id = new Guid("495db363-cede-4596-8531-27ab5bdf6a08"),
                        CurrencyId = new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MGA"
                    },
                    new
                    {
                        Id = new Guid("00fb897b-8108-45af-929b-2e100ac6f6b8"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MYR"
                    },
                    new
                    {
                        Id = new Guid("15075fee-0d29-4273-aa3d-2ee805d1fb52"),
                        CurrencyId = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MCF"
                    },
                    new
                    {
                        Id = new Guid("50cbb980-25d9-44e5-b374-2f7c0abae0e6"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "HUF"
                    },
                    new
                    {
                        Id = new Guid("b8834aa2-c825-4af8-81b9-3235fe4b1998"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CAD"
                    },
                    new
                    {
                        Id = new Guid("b8e53d70-ddfd-47d0-a5e5-32dd5db2fc84"),
                        CurrencyId = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LUF"
                    },
                    new
                    {
                        Id = new Guid("0babd7bb-25ba-4416-bc9b-382bcc0991cc"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CLP"
                    },
                    new
                    {
                        Id = new Guid("c704a568-d1b3-4784-80d8-4addfa95ac37"),
                        CurrencyId = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "FRF"
                    },
                    new
                    {
                        Id = new Guid("af343001-ff24-4207-8c55-4cb568a74dd6"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LTU"
                    },
                    new
                    {
                        Id = new Guid("0cd3af69-6b52-489e-89f3-5b95bb1bbbb2"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LUL"
                    },
                    new
                    {
                        Id = new Guid("2075087b-a11d-44d8-8721-5f4e568c984e"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SIL"
                    },
                    new
                    {
                        Id = new Guid("d59c8402-3a12-4c9d-9ec6-6caa9c8c6029"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BEF"
                    },
                    new
                    {
                        Id = new Guid("aad96b3e-e055-400f-9001-76773740d8c8"),
                        CurrencyId = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "IEP"
                    },
                    new
                    {
                        Id = new Guid("aa22d001-59a1-4d4a-b676-7c75ceea7d86"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BRL"
                    },
                    new
                    {
                        Id = new Guid("60c5ccf5-b54c-4cc9-80f2-7d5f576d6f25"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BGN"
                    },
                    new
                    {
                        Id = new Guid("719e51dd-392f-4f45-8e0b-7dfaed560e42"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "AUD"
                    },
                    new
                    {
                        Id = new Guid("e7bd56d4-bec5-472a-8b5c-83d4fdd5d776"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ATS"
                    },
                    new
                    {
                        Id = new Guid("bf9229d6-490f-4636-a6c9-898436d27f32"),
                        CurrencyId = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LVO"
                    },
                    new
                    {
                        Id = new Guid("94519ce8-b1cd-4f52-9817-8e6bb38c7c31"),
                        CurrencyId = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "NGN"
                    },
                    new
                    {
                        Id = new Guid("97a8b4bc-bdb0-4875-8e60-90d4108fd911"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "PKR"
                    },
                    new
                    {
                        Id = new Guid("d5e4b43d-87f4-477b-a51d-90ecda91d106"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "PLN"
                    },
                    new
                    {
                        Id = new Guid("48b1369c-3914-4bd5-9aa7-93d27ece02db"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "NZD"
                    },
                    new
                    {
                        Id = new Guid("032d7d48-fcf0-4928-9d25-94fa049dfba1"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ILS"
                    },
                    new
                    {
                        Id = new Guid("9700d313-e2d9-486e-ae09-98d656e8d624"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SKK"
                    },
                    new
                    {
                        Id = new Guid("e38cc79e-eca3-4ccd-8a62-9c38c6d3a103"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "NZL"
                    },
                    new
                    {
                        Id = new Guid("b73e7ae3-7e02-48d7-83c7-9f6b6d89560c"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "INR"
                    },
                    new
                    {
                        Id = new Guid("ba1e8ece-28c6-4027-be43-9f96ede4d549"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "IDR"
                    },
                    new
                    {
                        Id = new Guid("257200d9-cf65-41a1-8e9e-a1c6222ffa5f"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "KWD"
                    },
                    new
                    {
                        Id = new Guid("62095b77-d4be-4e0c-bdd2-a39023587ef2"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LTZ"
                    },
                    new
                    {
                        Id = new Guid("ded91264-9ffc-44e5-9716-aba798896e89"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LUX"
                    },
                    new
                    {
                        Id = new Guid("9cb238b9-f198-4ec2-a9b0-ace64c71d40f"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CHE"
                    },
                    new
                    {
                        Id = new Guid("5b4f4d4c-9ee8-4c70-a67d-ae927be32c65"),
                        CurrencyId = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ITL"
                    },
                    new
                    {
                        Id = new Guid("39247f54-f9cd-49dd-9b31-b1619c429a15"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CPW"
                    },
                    new
                    {
                        Id = new Guid("5c31f640-8020-420b-8b2b-b41fe0782e8c"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "AUT"
                    },
                    new
                    {
                        Id = new Guid("2e7ccabf-3eb6-416b-9110-be2855fd4b90"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BGN"
                    },
                    new
                    {
                        Id = new Guid("396378ca-2b5f-4208-bacc-c0c4e39d7cee"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LVL"
                    },
                    new
                    {
                        Id = new Guid("674ebbfc-e68c-4a29-9b16-c1cb38eec16b"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "KRW"
                    },
                    new
                    {
                        Id = new Guid("737c2841-eb77-4f3c-9e8a-c320d955337f"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "NLD"
                    },
                    new
                    {
                        Id = new Guid("32e19ed9-aed8-4cfb-8b32-c3e71c8628a9"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LVR"
                    },
                    new
                    {
                        Id = new Guid("9eb86d8a-c6b0-4cc6-ab49-c44d7ed86f4c"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BEL"
                    },
                    new
                    {
                        Id = new Guid("8adf17e5-055e-458d-99f3-c59402e1794a"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "RMU"
                    },
                    new
                    {
                        Id = new Guid("1dc18900-5f4a-427b-9ec2-c6b15be9ff39"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ROL"
                    },
                    new
                    {
                        Id = new Guid("13194aa7-ca0b-41f7-a4d8-c7204357beb3"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "RON"
                    },
                    new
                    {
                        Id = new Guid("408288cc-87a0-4d7f-8e28-c8248759e21e"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BGO"
                    },
                    new
                    {
                        Id = new Guid("93e5d1f6-a38b-41c7-838c-c8633dd484fa"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MYR"
                    },
                    new
                    {
                        Id = new Guid("1de96aea-4dda-4c86-a80f-cc44306517d4"),
                        CurrencyId = new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MRO"
                    },
                    new
                    {
                        Id = new Guid("c22f955a-91b5-4804-9c57-ce224eda2770"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MMK"
                    },
                    new
                    {
                        Id = new Guid("53e037b5-5c81-430c-92b7-d3ff4096c648"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ESB"
                    },
                    new
                    {
                        Id = new Guid("74db2f46-f495-42c8-b761-d8b3228b341c"),
                        CurrencyId = new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "GBP"
                    },
                    new
                    {
                        Id = new Guid("90c7cf31-b3c8-42b9-9a55-d93ba1101ef5"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ZWD"
                    },
                    new
                    {
                        Id = new Guid("6092a471-d74c-46bb-94b8-db52b4e6f2ed"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SGD"
                    },
                    new
                    {
                        Id = new Guid("fced54dd-0f60-4382-8b66-db9c47c30b4d"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "COP"
                    },
                    new
                    {
                        Id = new Guid("978dff56-d7d6-4166-ba1b-dcb575b7240b"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "RUF"
                    },
                    new
                    {
                        Id = new Guid("5341d782-fb03-43ec-a93a-ddd84c012934"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LVM"
                    },
                    new
                    {
                        Id = new Guid("9fa9fc8b-ddfb-40a9-b357-dec49190ee44"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "AUS"
                    },
                    new
                    {
                        Id = new Guid("2fb8061a-f855-4b8d-9295-e301b3701a37"),
                        CurrencyId = new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MWK"
                    },
                    new
                    {
                        Id = new Guid("a4f6cf51-5e10-43c3-8803-e3fe1bc1abdc"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "AUD"
                    },
                    new
                    {
                        Id = new Guid("0ffa603f-3ec2-4097-9b6e-e5c010f48efe"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ILP"
                    },
                    new
                    {
                        Id = new Guid("a979f95d-5231-4ca4-9bc8-e5f50884a5ab"),
                        CurrencyId = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "NGN"
                    },
                    new
                    {
                        Id = new Guid("12d30ace-fc06-40a1-9519-e64b44cfe3fc"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CLX"
                    },
                    new
                    {
                        Id = new Guid("91ccfbb2-931c-43fd-9f8d-e666e86cbefa"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SKK"
                    },
                    new
                    {
                        Id = new Guid("b84d534b-302d-4d79-ba53-e7b0300c6260"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LVS"
                    },
                    new
                    {
                        Id = new Guid("f5ac5f4b-9ec2-4f40-8eb4-e7be6f534a6a"),
                        CurrencyId = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ITA"
                    },
                    new
                    {
                        Id = new Guid("8a9eea86-addd-40d8-aaec-e90feef0be9a"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ESP"
                    },
                    new
                    {
                        Id = new Guid("3b31ffa2-e254-40b8-9dfd-e907c0df951b"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "RUB"
                    },
                    new
                    {
                        Id = new Guid("cb4b4abd-9f5c-4e28-913f-e90eb5360441"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CLF"
                    },
                    new
                    {
                        Id = new Guid("10204cda-e462-4147-8b02-eb09dbb5d573"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "RUR"
                    },
                    new
                    {
                        Id = new Guid("146ce561-9225-46c8-a412-ec1b7f1aad2b"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BGK"
                    },
                    new
                    {
                        Id = new Guid("3e29a396-f44a-4887-aeb7-ebab120ecbae"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "JPY"
                    },
                    new
                    {
                        Id = new Guid("d6195909-37e9-4c3b-8a44-ec9d3ef9ee82"),
                        CurrencyId = new Guid("a322cb10-b6f9-45de-bddd-7091f9c6f743"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "HKD"
                    },
                    new
                    {
                        Id = new Guid("d1df634c-60b5-4d4d-9df2-ee8bc04f273d"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ROK"
                    },
                    new
                    {
                        Id = new Guid("7b461abe-a5a8-44c4-8815-f0ffc5511b69"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "RUP"
                    },
                    new
                    {
                        Id = new Guid("73b930e8-c7bb-4bf6-9375-f1b7e55fd4b7"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "KRW"
                    },
                    new
                    {
                        Id = new Guid("1104bdde-aa11-4a8f-af51-f20ef4c7cc2a"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "COU"
                    },
                    new
                    {
                        Id = new Guid("3de2caa5-e2cf-455f-9a56-f306c4e9df4f"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "PAB"
                    },
                    new
                    {
                        Id = new Guid("ef26f7b9-2f9f-4893-ada9-f3b24133bfbd"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MYR"
                    },
                    new
                    {
                        Id = new Guid("91b454d2-ec45-40b4-ba49-f75445397d50"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "FRA"
                    },
                    new
                    {
                        Id = new Guid("b56a0058-5259-4d3c-a821-f781f35ce910"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SIT"
                    },
                    new
                    {
                        Id = new Guid("d43aa05d-8854-43de-a903-f9faefbc6904"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "DEU"
                    },
                    new
                    {
                        Id = new Guid("10040335-22ff-4df4-9c52-f9fc01a8aa6b"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CHC"
                    },
                    new
                    {
                        Id = new Guid("043f3de0-c0c6-4e51-9a01-fbf94ec3ea56"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "AUG"
                    },
                    new
                    {
                        Id = new Guid("0bb27310-3e9c-46b1-81f1-fc4c52dbe112"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "RNU"
                    },
                    new
                    {
                        Id = new Guid("bd5bedd3-514f-44d4-8231-fcbc65d55f8c"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CHW"
                    },
                    new
                    {
                        Id = new Guid("098fea5d-335a-47b5-b6d3-562788cef125"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LTM"
                    },
                    new
                    {
                        Id = new Guid("91e6f733-09e2-40a6-8027-4971683aa457"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ROU"
                    },
                    new
                    {
                        Id = new Guid("9c7f545d-01de-44f0-abf3-b775f29558c6"),
                        CurrencyId = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "MYR"
                    },
                    new
                    {
                        Id = new Guid("44966576-826c-4387-88bb-b902d8e9d524"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SKK"
                    },
                    new
                    {
                        Id = new Guid("1d480104-ba29-42f2-b3b5-b9aad2903b75"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BUK"
                    },
                    new
                    {
                        Id = new Guid("52b30bff-8585-4778-9d3f-b9f602cbb899"),
                        CurrencyId = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ITL"
                    },
                    new
                    {
                        Id = new Guid("0b724b80-55f5-46e3-8cc1-250388e4ef65"),
                        CurrencyId = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LUX"
                    },
                    new
                    {
                        Id = new Guid("bac766c4-c5ef-4add-92c9-b48e02d16188"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BGJ"
                    },
                    new
                    {
                        Id = new Guid("da711d2b-d349-428c-848a-cc4ae1aee0ff"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LVR"
                    },
                    new
                    {
                        Id = new Guid("e6be4a8e-31ef-4d79-bb55-d5ec2d88dc6e"),
                        CurrencyId = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "KRO"
                    },
                    new
                    {
                        Id = new Guid("05e151b1-444d-47d8-8f64-d3bdd12c75d7"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CLE"
                    },
                    new
                    {
                        Id = new Guid("f0fb7844-a394-4c3a-bf34-d5c2cf34463a"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LVL"
                    },
                    new
                    {
                        Id = new Guid("b9aa9e39-0133-4385-9d88-ef01725b6ad1"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CLP"
                    },
                    new
                    {
                        Id = new Guid("f2d04ee7-75b4-4a9f-bf29-ef93f3bb0c84"),
                        CurrencyId = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "LTR"
                    },
                    new
                    {
                        Id = new Guid("d3914bac-bd76-4a44-8abd-f018158964d0"),
                        CurrencyId = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "SIT"
                    },
                    new
                    {
                        Id = new Guid("03278b07-7272-4263-804d-f246e4d34c69"),
                        CurrencyId = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "GRD"
                    },
                    new
                    {
                        Id = new Guid("e57ddc6c-51a1-47fc-9486-f47e2a39259e"),
                        CurrencyId = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ITA"
                    },
                    new
                    {
                        Id = new Guid("7f76c877-cf72-4524-b81a-f5e082f14c38"),
                        CurrencyId = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "RNB"
                    },
                    new
                    {
                        Id = new Guid("0a4371ce-3685-434a-8839-f717188968fa"),
                        CurrencyId = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "BGL"
                    },
                    new
                    {
                        Id = new Guid("dbe3e369-aec1-4165-b2e1-f87b0a587e8c"),
                        CurrencyId = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ITP"
                    },
                    new
                    {
                        Id = new Guid("c8555be3-1e8e-451a-a09a-f926ac48e2cb"),
                        CurrencyId = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "CHO"
                    },
                    new
                    {
                        Id = new Guid("1b5b1a07-0f63-422d-a873-fb9f0bac585f"),
                        CurrencyId = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "ILO"
                    },
                    new
                    {
                        Id = new Guid("78a56ca2-3c5e-4693-9c39-ffffb3d8d3c0"),
                        CurrencyId = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        IsDefaultInUnionCountry = false,
                        Symbol = "XEU"
                    });
});

modelBuilder.Entity("Domain.GlobalAggregates.Address.Currency",b=>
{
b.Property<Guid>("Id")
.ValueGeneratedOnAdd()
.HasColumnType("uniqueidentifier");

b.Property<DateTime>("EditDate")
.HasColumnType("datetime2");

b.Property<string>("Name")
.IsRequired()
.HasMaxLength(100)
.HasColumnType("nvarchar(100)");

b.Property<decimal>("RateToUSD")
.ValueGeneratedOnAdd()
.HasColumnType("decimal(18,2)")
.HasDefaultValue(1.0m);

b.Property<string>("Symbol")
.IsRequired()
.HasMaxLength(3)
.HasColumnType("nvarchar(3)");

b.HasKey("Id");

b.ToTable("Currencies");

b.HasData(
                    new
                    {
                        Id = new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Nigerian Naira",
                        RateToUSD = 1.0m,
                        Symbol = "NGN"
                    },
                    new
                    {
                        Id = new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Euro",
                        RateToUSD = 1.0m,
                        Symbol = "USD"
                    },
                    new
                    {
                        Id = new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Chilean Peso",
                        RateToUSD = 1.0m,
                        Symbol = "CLF"
                    },
                    new
                    {
                        Id = new Guid("a322cb10-b6f9-45de-bddd-7091f9c6f743"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Hong Kong Dollar",
                        RateToUSD = 1.0m,
                        Symbol = "HKD"
                    },
                    new
                    {
                        Id = new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Euro",
                        RateToUSD = 1.0m,
                        Symbol = "CHF"
                    },
                    new
                    {
                        Id = new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Singapore Dollar",
                        RateToUSD = 1.0m,
                        Symbol = "SGD"
                    },
                    new
                    {
                        Id = new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Malaysian Ringgit",
                        RateToUSD = 1.0m,
                        Symbol = "MYR"
                    },
                    new
                    {
                        Id = new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Israeli New Shekel",
                        RateToUSD = 1.0m,
                        Symbol = "ILS"
                    },
                    new
                    {
                        Id = new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Euro",
                        RateToUSD = 1.0m,
                        Symbol = "EUR"
                    },
                    new
                    {
                        Id = new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Singapore Dollar",
                        RateToUSD = 1.0m,
                        Symbol = "SGD"
                    },
                    new
                    {
                        Id = new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Romanian Leu",
                        RateToUSD = 1.0m,
                        Symbol = "RUO"
                    },
                    new
                    {
                        Id = new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Danish Krone",
                        RateToUSD = 1.0m,
                        Symbol = "DKK"
                    },
                    new
                    {
                        Id = new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"),
                        EditDate = new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153),
                        Name = "Hungarian Forint",
                        RateToUSD = 1.0m,
                        Symbol = "HUF"
                    });
});

modelBuilder.Entity("Domain.GlobalAggregates.Address.Country",b=>
{
b.HasOne("Domain.GlobalAggregates.Address.Currency","Currency")
.WithMany("Countries")
.HasForeignKey("CurrencyId")
.OnDelete(DeleteBehavior.Restrict)
.IsRequired();

b.Navigation("Currency");
});

modelBuilder.Entity("Domain.GlobalAggregates.Address.Currency",b=>
{
b.Navigation("Countries");
});
#pragma warning restore 612, 618
}
}
}
