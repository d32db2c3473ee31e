/*
 * Data-contract classes that a DataContract-aware serializer fills from JSON using the names given
 * in each DataMember attribute. MyPlace is a flat record of coordinates and address text with no
 * link to the response types. PlaceDetailsResponseDTO nests one result holding address components,
 * a geometry wrapping a location, and a formatted address.
 */
using System.Runtime.Serialization;

namespace QuanoLin.Mobile.Presentation.Places
{
	[DataContract]
	public class MyPlace
	{ 
		[DataMember(Name = "lat")]
		public double Latitude { get; set; }

		[DataMember(Name = "lng")]
		public double Longitude { get; set; }

		[DataMember(Name = "fullAddr")]
		public string FullAddress { get; set; }

		[DataMember(Name = "street")]
		public string Street { get; set; }
	}

	[DataContract]
	public class PlaceDetailsResponseDTO
	{
		[DataMember(Name = "result")]
		public ResultDTO Result { get; set; }

		[DataContract]
		public class ResultDTO
		{
			[DataContract]
			public class AddressComponentDTO
			{
				[DataMember(Name = "long_name")]
				public string LongName { get; set; }

				[DataMember(Name = "short_name")]
				public string ShortName { get; set; }

				[DataMember(Name = "types")]
				public string[] Types { get; set; }
			}

			[DataContract]
			public class GeometryDTO
			{
				[DataContract]
				public class LocationDTO
				{
					/// <summary>
					/// Doubles default to 0 when the member is absent, so a missing coordinate
					/// looks the same as 0.
					/// </summary>
					[DataMember(Name = "lat")]
					public double Latitude { get; set; }

					[DataMember(Name = "lng")]
					public double Longitude { get; set; }
				}

				[DataMember(Name = "location")]
				public LocationDTO Location { get; set; }
			}

			[DataMember(Name = "address_components")]
			public AddressComponentDTO[] AddressComponents { get; set; }

			[DataMember(Name = "geometry")]
			public GeometryDTO Geometry { get; set; }


			[DataMember(Name = "formatted_address")]
			public string FormattedAddress { get; set; }

			public override string ToString()
			{
				// A null address becomes empty and a null Geometry or Location formats as blank.
				// For example, with no address and no geometry the result is "(lat: , lng: )",
				// because Trim drops the leading space.
				return ((FormattedAddress ?? string.Empty)

				+ string.Format(" (lat: {0}, lng: {1})",
				  Geometry?.Location?.Latitude,
				  Geometry?.Location?.Longitude)).Trim();
			}
		}
	}
}
