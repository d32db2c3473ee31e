/*
 * Converts a geoname item to a transfer object and maps a null item to the undefined id and name
 * instead of failing.
 */
namespace QuanoLin.Mobile.Presentation.Site
{
	using BrineNex.Common.Communications.Models;

	public static class GeonameItemHelper {

		public static GeonameDTO ToGeonameDTO(this GeonameItem self) {

			if (self == null) {
				return new GeonameDTO() {
					Id = GeonameItem.UndefinedId, 
					Name = GeonameItem.UndefinedName
				};
			}

			return new GeonameDTO() {
				Id = self.Id,
				Name = self.Name
			};
		}
	}
}
