/*
 * Data-contract model of a prediction response: a list of items plus a status string. Each item
 * carries identifiers and a main/secondary text split.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuanoLin.Mobile.Presentation.Places
{
	[DataContract]
	public class PlacesResponseDTO
	{
		/// <summary>
		/// The property is named Items but is bound to the "predictions" member. It stays null if
		/// the payload omits that member.
		/// </summary>
		[DataMember(Name = "predictions")]
		public List<ItemDTO> Items { get; set; }


		/// <summary>
		/// Status is kept as raw text, so checks must compare exact strings.
		/// </summary>
		[DataMember(Name = "status")]
		public string Status { get; set; }


		[DataContract]
		public class ItemDTO
		{
			[DataMember(Name = "id")]
			public string Id { get; set; }

			[DataMember(Name = "place_id")]
			public string PlaceId { get; set; }


			[DataMember(Name = "reference")]
			public string Reference { get; set; }


			[DataMember(Name = "structured_formatting")]
			public StructuredFormatting Formatting { get; set; }


			[DataContract]
			public class StructuredFormatting
			{
				[DataMember(Name = "main_text")]
				public string Main { get; set; }

				[DataMember(Name = "secondary_text")]
				public string Secondary { get; set; }
			}
		}
	}
}
