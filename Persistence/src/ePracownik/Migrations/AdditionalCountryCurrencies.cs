/*
 * Seeds reference data for currencies and countries. Up first inserts two Currencies rows, then a
 * batch of Countries rows, each tied to a currency through CurrencyId. The rows match the HasData
 * entries that BuildTargetModel in the other half of this partial class records. EF Core compares
 * the next model against that snapshot, so the two halves have to list the same rows with the same
 * values. Otherwise a later migration will try to insert, update or delete seed rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class AdditionalCountryCurrencies : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // These two currencies go in before any country because several Countries rows below
            // point to their Ids. The snapshot makes CurrencyId a required foreign key with
            // Restrict delete, so a country row whose currency is not yet present makes the insert
            // fail. Every EditDate is a fixed UTC constant rather than the current time. That
            // keeps the values identical to the snapshot, so EF Core sees no seed change on the
            // next migration. RateToUSD is 1.0m here, which also matches the column default. The
            // column is decimal(18,2), so only two fractional digits are kept.
            migrationBuilder.InsertData(
                table: "Currencies",
                columns: new[] { "Id", "EditDate", "Name", "RateToUSD", "Symbol" },
                values: new object[,]
                {
                    { new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), "Romanian Leu", 1.0m, "RUO" },
                    { new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), "Danish Krone", 1.0m, "DKK" }
                });

            // Each row is Id, CurrencyId, EditDate, IsDefaultInUnionCountry and Symbol, in the
            // order of the columns array. Every row sets the flag to false. The primary key is Id
            // alone. The only index is a non-unique one on CurrencyId, so the same Symbol can
            // appear on several rows with different Ids: MYR, for example, occurs more than once.
            // Any row whose Id already exists makes the insert fail. Only two of the referenced
            // CurrencyId values are inserted just above. All others must already be present in
            // Currencies when Up runs. Symbol is nvarchar(3), and each value here is three
            // characters long.
            migrationBuilder.InsertData(
                table: "Countries",
                columns: new[] { "Id", "CurrencyId", "EditDate", "IsDefaultInUnionCountry", "Symbol" },
                values: new object[,]
                {
                    { new Guid("032d7d48-fcf0-4928-9d25-94fa049dfba1"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ILS" },
                    { new Guid("043f3de0-c0c6-4e51-9a01-fbf94ec3ea56"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "AUG" },
                    { new Guid("05e151b1-444d-47d8-8f64-d3bdd12c75d7"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CLE" },
                    { new Guid("098fea5d-335a-47b5-b6d3-562788cef125"), new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LTM" },
                    { new Guid("0a4371ce-3685-434a-8839-f717188968fa"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BGL" },
                    { new Guid("0b724b80-55f5-46e3-8cc1-250388e4ef65"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LUX" },
                    { new Guid("0bb27310-3e9c-46b1-81f1-fc4c52dbe112"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "RNU" },
                    { new Guid("0ffa603f-3ec2-4097-9b6e-e5c010f48efe"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ILP" },
                    { new Guid("10040335-22ff-4df4-9c52-f9fc01a8aa6b"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CHC" },
                    { new Guid("1104bdde-aa11-4a8f-af51-f20ef4c7cc2a"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "COU" },
                    { new Guid("12d30ace-fc06-40a1-9519-e64b44cfe3fc"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CLX" },
                    { new Guid("13194aa7-ca0b-41f7-a4d8-c7204357beb3"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "RON" },
                    { new Guid("146ce561-9225-46c8-a412-ec1b7f1aad2b"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BGK" },
                    { new Guid("15075fee-0d29-4273-aa3d-2ee805d1fb52"), new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "MCF" },
                    { new Guid("1b5b1a07-0f63-422d-a873-fb9f0bac585f"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ILO" },
                    { new Guid("1d480104-ba29-42f2-b3b5-b9aad2903b75"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BUK" },
                    { new Guid("1dc18900-5f4a-427b-9ec2-c6b15be9ff39"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ROL" },
                    { new Guid("1de96aea-4dda-4c86-a80f-cc44306517d4"), new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "MRO" },
                    { new Guid("2075087b-a11d-44d8-8721-5f4e568c984e"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "SIL" },
                    { new Guid("257200d9-cf65-41a1-8e9e-a1c6222ffa5f"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "KWD" },
                    { new Guid("2e7ccabf-3eb6-416b-9110-be2855fd4b90"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BGN" },
                    { new Guid("2fb8061a-f855-4b8d-9295-e301b3701a37"), new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "MWK" },
                    { new Guid("32e19ed9-aed8-4cfb-8b32-c3e71c8628a9"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LVR" },
                    { new Guid("396378ca-2b5f-4208-bacc-c0c4e39d7cee"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LVL" },
                    { new Guid("3b31ffa2-e254-40b8-9dfd-e907c0df951b"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "RUB" },
                    { new Guid("3de2caa5-e2cf-455f-9a56-f306c4e9df4f"), new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "PAB" },
                    { new Guid("3e29a396-f44a-4887-aeb7-ebab120ecbae"), new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "JPY" },
                    { new Guid("39247f54-f9cd-49dd-9b31-b1619c429a15"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CPW" },
                    { new Guid("408288cc-87a0-4d7f-8e28-c8248759e21e"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BGO" },
                    { new Guid("44966576-826c-4387-88bb-b902d8e9d524"), new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "SKK" },
                    { new Guid("48b1369c-3914-4bd5-9aa7-93d27ece02db"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "NZD" },
                    { new Guid("495db363-cede-4596-8531-27ab5bdf6a08"), new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "MGA" },
                    { new Guid("5341d782-fb03-43ec-a93a-ddd84c012934"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LVM" },
                    { new Guid("52b30bff-8585-4778-9d3f-b9f602cbb899"), new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ITL" },
                    { new Guid("53e037b5-5c81-430c-92b7-d3ff4096c648"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ESB" },
                    { new Guid("5b4f4d4c-9ee8-4c70-a67d-ae927be32c65"), new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ITL" },
                    { new Guid("5c31f640-8020-420b-8b2b-b41fe0782e8c"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "AUT" },
                    { new Guid("60c5ccf5-b54c-4cc9-80f2-7d5f576d6f25"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BGN" },
                    { new Guid("62095b77-d4be-4e0c-bdd2-a39023587ef2"), new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LTZ" },
                    { new Guid("6475fa04-dee0-43dd-8c5d-fd4d69e52499"), new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "SEK" },
                    { new Guid("674ebbfc-e68c-4a29-9b16-c1cb38eec16b"), new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "KRW" },
                    { new Guid("6a512a74-e814-4cf2-9162-2477ad0f68a9"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BGL" },
                    { new Guid("6092a471-d74c-46bb-94b8-db52b4e6f2ed"), new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "SGD" },
                    { new Guid("6e92c557-8ad0-4e28-b7ff-0ad520ed5b31"), new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LTL" },
                    { new Guid("71c39556-453f-484a-90e5-aefb928af322"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LVL" },
                    { new Guid("719e51dd-392f-4f45-8e0b-7dfaed560e42"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "AUD" },
                    { new Guid("737c2841-eb77-4f3c-9e8a-c320d955337f"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "NLD" },
                    { new Guid("73b930e8-c7bb-4bf6-9375-f1b7e55fd4b7"), new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "KRW" },
                    { new Guid("78a56ca2-3c5e-4693-9c39-ffffb3d8d3c0"), new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "XEU" },
                    { new Guid("7b461abe-a5a8-44c4-8815-f0ffc5511b69"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "RUP" },
                    { new Guid("7f76c877-cf72-4524-b81a-f5e082f14c38"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "RNB" },
                    { new Guid("bf9229d6-490f-4636-a6c9-898436d27f32"), new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LVO" },
                    { new Guid("bac766c4-c5ef-4add-92c9-b48e02d16188"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BGJ" },
                    { new Guid("bd5bedd3-514f-44d4-8231-fcbc65d55f8c"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CHW" },
                    { new Guid("c22f955a-91b5-4804-9c57-ce224eda2770"), new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "MMK" },
                    { new Guid("c704a568-d1b3-4784-80d8-4addfa95ac37"), new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "FRF" },
                    { new Guid("c8555be3-1e8e-451a-a09a-f926ac48e2cb"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CHO" },
                    { new Guid("cb4b4abd-9f5c-4e28-913f-e90eb5360441"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CLF" },
                    { new Guid("d1df634c-60b5-4d4d-9df2-ee8bc04f273d"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ROK" },
                    { new Guid("d43aa05d-8854-43de-a903-f9faefbc6904"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "DEU" },
                    { new Guid("d5e4b43d-87f4-477b-a51d-90ecda91d106"), new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "PLN" },
                    { new Guid("d3914bac-bd76-4a44-8abd-f018158964d0"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "SIT" },
                    { new Guid("d6195909-37e9-4c3b-8a44-ec9d3ef9ee82"), new Guid("a322cb10-b6f9-45de-bddd-7091f9c6f743"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "HKD" },
                    { new Guid("da711d2b-d349-428c-848a-cc4ae1aee0ff"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LVR" },
                    { new Guid("dac711ca-dc5b-4658-b747-d138870d6fa4"), new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "NZD" },
                    { new Guid("da58da6a-2e86-49de-bebd-7ec0029b7d7f"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CHF" },
                    { new Guid("d59c8402-3a12-4c9d-9ec6-6caa9c8c6029"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BEF" },
                    { new Guid("e38cc79e-eca3-4ccd-8a62-9c38c6d3a103"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "NZL" },
                    { new Guid("e45f2dc1-4f98-498a-92e6-222bc5396737"), new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "MAD" },
                    { new Guid("e3fa66ea-44ca-4fba-be11-aec8c15614da"), new Guid("a322cb10-b6f9-45de-bddd-7091f9c6f743"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "HKD" },
                    { new Guid("e57ddc6c-51a1-47fc-9486-f47e2a39259e"), new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ITA" },
                    { new Guid("e6be4a8e-31ef-4d79-bb55-d5ec2d88dc6e"), new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "KRO" },
                    { new Guid("e7bd56d4-bec5-472a-8b5c-83d4fdd5d776"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ATS" },
                    { new Guid("f2d04ee7-75b4-4a9f-bf29-ef93f3bb0c84"), new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LTR" },
                    { new Guid("f5ac5f4b-9ec2-4f40-8eb4-e7be6f534a6a"), new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ITA" },
                    { new Guid("fced54dd-0f60-4382-8b66-db9c47c30b4d"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "COP" },
                    { new Guid("87b8623f-3615-4db7-a9b6-a5aaacaad611"), new Guid("4ee98df3-aa0c-4191-8c5a-7e8a3cd43e86"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CAD" },
                    { new Guid("dbe3e369-aec1-4165-b2e1-f87b0a587e8c"), new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ITP" },
                    { new Guid("74db2f46-f495-42c8-b761-d8b3228b341c"), new Guid("3306a8bb-3873-46f7-aa47-e4dcf546e78d"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "GBP" },
                    { new Guid("91b454d2-ec45-40b4-ba49-f75445397d50"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "FRA" },
                    { new Guid("91ccfbb2-931c-43fd-9f8d-e666e86cbefa"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "SKK" },
                    { new Guid("93e5d1f6-a38b-41c7-838c-c8633dd484fa"), new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "MYR" },
                    { new Guid("91e6f733-09e2-40a6-8027-4971683aa457"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ROU" },
                    { new Guid("94519ce8-b1cd-4f52-9817-8e6bb38c7c31"), new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "NGN" },
                    { new Guid("978dff56-d7d6-4166-ba1b-dcb575b7240b"), new Guid("9b710f5f-21b7-4dd1-9969-5d1cc701a02b"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "RUF" },
                    { new Guid("8a9eea86-addd-40d8-aaec-e90feef0be9a"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "ESP" },
                    { new Guid("9c7f545d-01de-44f0-abf3-b775f29558c6"), new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "MYR" },
                    { new Guid("9eb86d8a-c6b0-4cc6-ab49-c44d7ed86f4c"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BEL" },
                    { new Guid("f17b7837-0ebd-4c75-9de9-beef40495d4d"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "EST" },
                    { new Guid("97a8b4bc-bdb0-4875-8e60-90d4108fd911"), new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "PKR" },
                    { new Guid("9cb238b9-f198-4ec2-a9b0-ace64c71d40f"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CHE" },
                    { new Guid("a4f6cf51-5e10-43c3-8803-e3fe1bc1abdc"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "AUD" },
                    { new Guid("aa22d001-59a1-4d4a-b676-7c75ceea7d86"), new Guid("e7b7e3b9-b3b7-4449-89a5-5322befa3976"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "BRL" },
                    { new Guid("a979f95d-5231-4ca4-9bc8-e5f50884a5ab"), new Guid("4c7e2d83-0e3f-4e67-a748-7a2c32f57598"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "NGN" },
                    { new Guid("0cd3af69-6b52-489e-89f3-5b95bb1bbbb2"), new Guid("c101ed17-8249-417c-9356-da2760b0ffd9"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LUL" },
                    { new Guid("b56a0058-5259-4d3c-a821-f781f35ce910"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "SIT" },
                    { new Guid("b73e7ae3-7e02-48d7-83c7-9f6b6d89560c"), new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "INR" },
                    { new Guid("b84d534b-302d-4d79-ba53-e7b0300c6260"), new Guid("0b45e5c8-10f1-46c7-b0c4-d4f0c54b62e1"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LVS" },
                    { new Guid("b853d456-6562-4fe9-a2b5-20c808c9e895"), new Guid("37ced8ba-17dc-4af2-9be1-f701de3504b2"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "DEM" },
                    { new Guid("b8834aa2-c825-4af8-81b9-3235fe4b1998"), new Guid("0f543b61-5d2a-4ff2-92eb-ed3c8dc20f44"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CAD" },
                    { new Guid("b8e53d70-ddfd-47d0-a5e5-32dd5db2fc84"), new Guid("35b52a5f-74f9-4664-a504-92e054c23ccf"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "LUF" },
                    { new Guid("ba1e8ece-28c6-4027-be43-9f96ede4d549"), new Guid("f9ede0b1-bf3c-42e9-ab6d-9b1c77d455b3"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "IDR" },
                    { new Guid("d8745ac4-d55b-4da3-9156-0f525b6002cb"), new Guid("2b6d7771-8a05-4f5b-8fdf-190e206225b4"), new DateTime(2025, 1, 10, 15, 58, 26, 148, DateTimeKind.Utc).AddTicks(1153), false, "CNY" }
                });
        }
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            
        }
    }
}
