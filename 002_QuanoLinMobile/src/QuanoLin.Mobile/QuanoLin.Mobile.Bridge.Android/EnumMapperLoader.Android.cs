/*
 * Registers conversion functions with UtilsLite.EnumMapper between enums from
 * BrineNex.Common.Communications.Models (the DTO types) and their counterparts in
 * QuanoLin.Mobile.Entities. Nine enum pairs are covered, each registered twice: first the
 * DTO-to-entity direction, then the entity-to-DTO direction, for eighteen registrations in all.
 * Every function is a switch that pairs members by the names written in its cases and returns the
 * caller's defaultValue for anything unlisted, so no function throws on unknown input. Nothing is
 * registered until Load is called, because the class has no static fields or static constructor
 * doing the work.
 */
namespace QuanoLin.Mobile
{
	/// <summary>
	/// Static and stateless: the class holds no fields of its own, so all registered state lives in
	/// UtilsLite.EnumMapper and Load is its only member.
	/// </summary>
	public static class EnumMapperLoader
	{
		/// <summary>
		/// Makes eighteen RegisterMappingFunc calls in sequence and converts nothing itself. The
		/// calls are independent of one another, so their order only groups the inbound direction
		/// ahead of the outbound one. Each call passes a lambda taking a source value and a
		/// defaultValue, and every lambda returns a value for every input.
		/// </summary>
		public static void Load()
		{
			// Inbound mapping for eFuncStepTypeDTO, the smallest pair here: a single named case,
			// so any other value of the source enum comes back as the supplied default.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eFuncStepTypeDTO, QuanoLin.Mobile.Entities.eFuncStepType>
				(
					map: (BrineNex.Common.Communications.Models.eFuncStepTypeDTO source, QuanoLin.Mobile.Entities.eFuncStepType defaultValue) => 
					{
						// C# switch on an enum compares underlying values, but each case names a
						// member on both sides, so the pairing is by the names written here and
						// the two enums may number their members differently.
						switch (source)
						{
							// WheTemperatureVsShowers in the DTO enum yields
							// WheTemperatureVsShowers in the entity enum regardless of what
							// defaultValue holds.
							case BrineNex.Common.Communications.Models.eFuncStepTypeDTO.WheTemperatureVsShowers:  return QuanoLin.Mobile.Entities.eFuncStepType.WheTemperatureVsShowers;

							// Catches every value without a case, including a number cast to the
							// enum that names no listed member, and returns defaultValue
							// unchanged. A member added to either enum without a matching case
							// lands here with no error.
							default: return defaultValue;
						}	
					}
				);
			// Inbound mapping for plant setting identifiers, the largest pair: thirty-five cases,
			// grouped by the prefixes Se, Med, Slp and Whe as the names stand.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.ePlantSettingIdDTO, QuanoLin.Mobile.Entities.ePlantSettingId>
				(
					map: (BrineNex.Common.Communications.Models.ePlantSettingIdDTO source, QuanoLin.Mobile.Entities.ePlantSettingId defaultValue) => 
					{
						// Because C# rejects duplicate case labels, the thirty-five listed DTO
						// members must have distinct underlying values for this switch to compile.
						switch (source)
						{
							// The Se group runs from here through SeNightEndMaxAsMinutes; each
							// case returns the entity member spelled identically, so
							// SeAntilegionellaOnOff maps to SeAntilegionellaOnOff.
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntilegionellaOnOff:  	return QuanoLin.Mobile.Entities.ePlantSettingId.SeAntilegionellaOnOff;							  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeMaxSetpointTemperature:         	return QuanoLin.Mobile.Entities.ePlantSettingId.SeMaxSetpointTemperature;							  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeMaxSetpointTemperatureMin:     	return QuanoLin.Mobile.Entities.ePlantSettingId.SeMaxSetpointTemperatureMin;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeMaxSetpointTemperatureMax:      	return QuanoLin.Mobile.Entities.ePlantSettingId.SeMaxSetpointTemperatureMax;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SePermanentBoostOnOff:      	return QuanoLin.Mobile.Entities.ePlantSettingId.SePermanentBoostOnOff;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntiCoolingTemperature:      	return QuanoLin.Mobile.Entities.ePlantSettingId.SeAntiCoolingTemperature;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntiCoolingTemperatureMin:   	return QuanoLin.Mobile.Entities.ePlantSettingId.SeAntiCoolingTemperatureMin;				  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntiCoolingTemperatureMax:        	return QuanoLin.Mobile.Entities.ePlantSettingId.SeAntiCoolingTemperatureMax;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntiCoolingOnOff:      	return QuanoLin.Mobile.Entities.ePlantSettingId.SeAntiCoolingOnOff;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightModeOnOff:              	return QuanoLin.Mobile.Entities.ePlantSettingId.SeNightModeOnOff;							  	
							// The night begin and end settings and their Min and Max variants are
							// separate identifiers, each mapped on its own line; only the
							// identifier is converted here, never any value associated with it.
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightBeginAsMinutes:         	return QuanoLin.Mobile.Entities.ePlantSettingId.SeNightBeginAsMinutes;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightEndAsMinutes:     	return QuanoLin.Mobile.Entities.ePlantSettingId.SeNightEndAsMinutes;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeHeatingRate:  	return QuanoLin.Mobile.Entities.ePlantSettingId.SeHeatingRate;				  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeMaxGreenSetpointTemperature:     	return QuanoLin.Mobile.Entities.ePlantSettingId.SeMaxGreenSetpointTemperature;					  	
							// SeNightBeginMinAsMinutes and its three siblings follow
							// SeMaxGreenSetpointTemperature in this list; case order has no effect
							// on the result, since at most one case can match a given value.
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightBeginMinAsMinutes:  	return QuanoLin.Mobile.Entities.ePlantSettingId.SeNightBeginMinAsMinutes;				  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightBeginMaxAsMinutes:  	return QuanoLin.Mobile.Entities.ePlantSettingId.SeNightBeginMaxAsMinutes;				  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightEndMinAsMinutes:       	return QuanoLin.Mobile.Entities.ePlantSettingId.SeNightEndMinAsMinutes;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightEndMaxAsMinutes:        	return QuanoLin.Mobile.Entities.ePlantSettingId.SeNightEndMaxAsMinutes;						  	
							// The Med group has five cases, from MedAntilegionellaOnOff through
							// MedMaxSetpointTemperatureMax.
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedAntilegionellaOnOff:       	return QuanoLin.Mobile.Entities.ePlantSettingId.MedAntilegionellaOnOff;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedHeatingRate:		    	return QuanoLin.Mobile.Entities.ePlantSettingId.MedHeatingRate;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedMaxSetpointTemperature:  	return QuanoLin.Mobile.Entities.ePlantSettingId.MedMaxSetpointTemperature;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedMaxSetpointTemperatureMin:	      	return QuanoLin.Mobile.Entities.ePlantSettingId.MedMaxSetpointTemperatureMin;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedMaxSetpointTemperatureMax:   			    return QuanoLin.Mobile.Entities.ePlantSettingId.MedMaxSetpointTemperatureMax;								
							// The Slp group has eleven cases, from SlpMaxGreenTemperature through
							// SlpHcHpMode.
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMaxGreenTemperature:		    	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpMaxGreenTemperature;							
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMaxSetpointTemperature: 	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpMaxSetpointTemperature;					
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMaxSetpointTemperatureMin:		    return QuanoLin.Mobile.Entities.ePlantSettingId.SlpMaxSetpointTemperatureMin;						
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMaxSetpointTemperatureMax:     	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpMaxSetpointTemperatureMax;						
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMinSetpointTemperature:    return QuanoLin.Mobile.Entities.ePlantSettingId.SlpMinSetpointTemperature;					
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMinSetpointTemperatureMin:     	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpMinSetpointTemperatureMin;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMinSetpointTemperatureMax:            	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpMinSetpointTemperatureMax;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpAntilegionellaOnOff:          	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpAntilegionellaOnOff;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpPreHeatingOnOff:       	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpPreHeatingOnOff;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpHeatingRate:       	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpHeatingRate;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpHcHpMode:       	return QuanoLin.Mobile.Entities.ePlantSettingId.SlpHcHpMode;
							// WheMarket is the last listed identifier; it maps the identifier
							// only, while market values themselves go through the eWheMarketDTO
							// registration further down.
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.WheMarket:        	return QuanoLin.Mobile.Entities.ePlantSettingId.WheMarket;

							// Any setting identifier outside the thirty-five listed, whatever its
							// group, returns defaultValue.
							default: return defaultValue;
						}	
					}
				);
			// Inbound mapping for sequence kinds: twelve cases, from Ch through CoolVmcElec.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSequenceKindDTO, QuanoLin.Mobile.Entities.eSequenceKind>
				(
					map: (BrineNex.Common.Communications.Models.eSequenceKindDTO source, QuanoLin.Mobile.Entities.eSequenceKind defaultValue) => 
					{
						// Each case returns the identically named entity member, so for example
						// eSequenceKindDTO.DhwBoilerGas yields eSequenceKind.DhwBoilerGas.
						switch (source)
						{
							// The four short names Ch, Dhw, Cool and Solar come first, then the
							// combined names; each is an independent case, so a combined name
							// never falls back to its shorter prefix.
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.Ch :     		return QuanoLin.Mobile.Entities.eSequenceKind.Ch ;     		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.Dhw :     		return QuanoLin.Mobile.Entities.eSequenceKind.Dhw ;     		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.Cool :           		return QuanoLin.Mobile.Entities.eSequenceKind.Cool ;           		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.Solar :           		return QuanoLin.Mobile.Entities.eSequenceKind.Solar ;           		
							// ChHeatingPumpElec, ChResistorElec and ChBoilerGas are distinct
							// members, and each is mapped to the entity member with the same name.
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.ChHeatingPumpElec :      		return QuanoLin.Mobile.Entities.eSequenceKind.ChHeatingPumpElec ;      		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.ChResistorElec :      		return QuanoLin.Mobile.Entities.eSequenceKind.ChResistorElec ;      		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.ChBoilerGas :            		return QuanoLin.Mobile.Entities.eSequenceKind.ChBoilerGas ;            		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.DhwHeatingPumpElec :            		return QuanoLin.Mobile.Entities.eSequenceKind.DhwHeatingPumpElec ;            		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.DhwResistorElec :           		return QuanoLin.Mobile.Entities.eSequenceKind.DhwResistorElec ;
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.DhwBoilerGas :           		return QuanoLin.Mobile.Entities.eSequenceKind.DhwBoilerGas ;
							// ChVmcElec and CoolVmcElec close the list; removing either case would
							// send that value to defaultValue instead.
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.ChVmcElec:    	return QuanoLin.Mobile.Entities.eSequenceKind.ChVmcElec;    	
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.CoolVmcElec:    	return QuanoLin.Mobile.Entities.eSequenceKind.CoolVmcElec;    	

							// Unlisted sequence kinds return defaultValue.
							default: return defaultValue;
						}	
					}
				);
			// Inbound mapping for sequence periods: four cases, Last24Hours, Last7Days, Last30Days
			// and Last12Months.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSequencePeriodDTO, QuanoLin.Mobile.Entities.eSequencePeriod>
				(
					map: (BrineNex.Common.Communications.Models.eSequencePeriodDTO source, QuanoLin.Mobile.Entities.eSequencePeriod defaultValue) => 
					{
						switch (source)
						{
							// Only the period identifier is converted; no time range is computed
							// here.
							case BrineNex.Common.Communications.Models.eSequencePeriodDTO.Last24Hours:	        	return QuanoLin.Mobile.Entities.eSequencePeriod.Last24Hours;	        
							case BrineNex.Common.Communications.Models.eSequencePeriodDTO.Last7Days:        	return QuanoLin.Mobile.Entities.eSequencePeriod.Last7Days;        
							case BrineNex.Common.Communications.Models.eSequencePeriodDTO.Last30Days:    	return QuanoLin.Mobile.Entities.eSequencePeriod.Last30Days;    
							case BrineNex.Common.Communications.Models.eSequencePeriodDTO.Last12Months:       	return QuanoLin.Mobile.Entities.eSequencePeriod.Last12Months;       

							// A period outside the four listed returns defaultValue.
							default: return defaultValue;
						}	
					}
				);
			// Inbound mapping for eSlpHpStateDTO: four cases, Idle, Heating, AntilegionellaOn and
			// AntifreezeOn.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSlpHpStateDTO, QuanoLin.Mobile.Entities.eSlpHpState>
				(
					map: (BrineNex.Common.Communications.Models.eSlpHpStateDTO source, QuanoLin.Mobile.Entities.eSlpHpState defaultValue) => 
					{
						switch (source)
						{
							// Idle is an ordinary case like the others, so the DTO's Idle yields
							// the entity's Idle even when the caller passes a different default.
							case BrineNex.Common.Communications.Models.eSlpHpStateDTO.Idle:      	return QuanoLin.Mobile.Entities.eSlpHpState.Idle;      	
							case BrineNex.Common.Communications.Models.eSlpHpStateDTO.Heating:	    return QuanoLin.Mobile.Entities.eSlpHpState.Heating;	
							// AntilegionellaOn and AntifreezeOn are separate states, each paired
							// with its same-named entity member.
							case BrineNex.Common.Communications.Models.eSlpHpStateDTO.AntilegionellaOn:    	return QuanoLin.Mobile.Entities.eSlpHpState.AntilegionellaOn;    
							case BrineNex.Common.Communications.Models.eSlpHpStateDTO.AntifreezeOn: 	return QuanoLin.Mobile.Entities.eSlpHpState.AntifreezeOn; 

							// Any other state value returns defaultValue.
							default: return defaultValue;
						}	
					}
				);
			// Inbound mapping for eSlpOperativeModeDTO: five cases, Green, Comfort, Fast, Auto and
			// HcHp.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSlpOperativeModeDTO, QuanoLin.Mobile.Entities.eSlpOperativeMode>
				(
					map: (BrineNex.Common.Communications.Models.eSlpOperativeModeDTO source, QuanoLin.Mobile.Entities.eSlpOperativeMode defaultValue) => 
					{
						switch (source)
						{
							// Each mode maps by name; for example the DTO's Fast yields the
							// entity's Fast.
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.Green:    	return QuanoLin.Mobile.Entities.eSlpOperativeMode.Green;    
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.Comfort:       	return QuanoLin.Mobile.Entities.eSlpOperativeMode.Comfort;       
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.Fast:        	return QuanoLin.Mobile.Entities.eSlpOperativeMode.Fast;        
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.Auto:     	return QuanoLin.Mobile.Entities.eSlpOperativeMode.Auto;     
							// HcHp is the last listed mode and maps to the entity's HcHp.
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.HcHp:    	return QuanoLin.Mobile.Entities.eSlpOperativeMode.HcHp;    

							// Modes not listed return defaultValue.
							default: return defaultValue;
						}	
					}
				);
			// Inbound mapping for eSlpPlantModeDTO, with only two cases, Program and Manual.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSlpPlantModeDTO, QuanoLin.Mobile.Entities.eSlpPlantMode>
				(
					map: (BrineNex.Common.Communications.Models.eSlpPlantModeDTO source, QuanoLin.Mobile.Entities.eSlpPlantMode defaultValue) => 
					{
						switch (source)
						{
							// Program and Manual are the only two members converted; anything else
							// falls to default.
							case BrineNex.Common.Communications.Models.eSlpPlantModeDTO.Program:              	return QuanoLin.Mobile.Entities.eSlpPlantMode.Program;              
							case BrineNex.Common.Communications.Models.eSlpPlantModeDTO.Manual:             	return QuanoLin.Mobile.Entities.eSlpPlantMode.Manual;             

							// Any plant mode other than Program or Manual returns defaultValue.
							default: return defaultValue;
						}	
					}
				);
			// Inbound mapping for eWheMarketDTO: eleven cases, including an explicit one for
			// Undefined.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eWheMarketDTO, QuanoLin.Mobile.Entities.eWheMarket>
				(
					map: (BrineNex.Common.Communications.Models.eWheMarketDTO source, QuanoLin.Mobile.Entities.eWheMarket defaultValue) => 
					{
						switch (source)
						{
							// Each Mkt member maps by name; for example MktOc yields the entity's
							// MktOc.
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktOc :      			return QuanoLin.Mobile.Entities.eWheMarket.MktOc ;     	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktEu:        			return QuanoLin.Mobile.Entities.eWheMarket.MktEu;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktSp:        			return QuanoLin.Mobile.Entities.eWheMarket.MktSp;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktIn:        			return QuanoLin.Mobile.Entities.eWheMarket.MktIn;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktVn:        			return QuanoLin.Mobile.Entities.eWheMarket.MktVn;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktRu:        			return QuanoLin.Mobile.Entities.eWheMarket.MktRu;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktUk:        			return QuanoLin.Mobile.Entities.eWheMarket.MktUk;       	
							// Undefined has its own case, so a DTO Undefined returns the entity's
							// Undefined even when the caller passes, say, MktEu as defaultValue;
							// only values with no case receive that default.
							case BrineNex.Common.Communications.Models.eWheMarketDTO.Undefined: 			return QuanoLin.Mobile.Entities.eWheMarket.Undefined;
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktSr:        			return QuanoLin.Mobile.Entities.eWheMarket.MktSr;       	
							// MktFr and MktCn follow Undefined in the list; their position does
							// not affect the result.
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktFr:		    		return QuanoLin.Mobile.Entities.eWheMarket.MktFr;	    	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.MktCn: 					return QuanoLin.Mobile.Entities.eWheMarket.MktCn; 					

							// Values outside the eleven listed return defaultValue, which can
							// differ from Undefined.
							default: return defaultValue;
						}	
					}
				);
			// Inbound mapping for eWheTypeDTO: six cases, Velis, SuperEfficient, Med,
			// SplitLongPipe, Andris and PowerRussis.
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eWheTypeDTO, QuanoLin.Mobile.Entities.eWheType>
				(
					map: (BrineNex.Common.Communications.Models.eWheTypeDTO source, QuanoLin.Mobile.Entities.eWheType defaultValue) => 
					{
						switch (source)
						{
							// Each type maps by name; for example the DTO's Velis yields the
							// entity's Velis.
							case BrineNex.Common.Communications.Models.eWheTypeDTO.Velis:            return QuanoLin.Mobile.Entities.eWheType.Velis;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.SuperEfficient:            return QuanoLin.Mobile.Entities.eWheType.SuperEfficient;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.Med:            return QuanoLin.Mobile.Entities.eWheType.Med;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.SplitLongPipe:            return QuanoLin.Mobile.Entities.eWheType.SplitLongPipe;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.Andris:            return QuanoLin.Mobile.Entities.eWheType.Andris;           	
							// PowerRussis is the last listed type; any type added to the DTO enum
							// later would need a case here to avoid the default.
							case BrineNex.Common.Communications.Models.eWheTypeDTO.PowerRussis:            return QuanoLin.Mobile.Entities.eWheType.PowerRussis;          	

							// Unlisted types return defaultValue.
							default: return defaultValue;
						}	
					}
				);

			// The outbound registrations start here and mirror the inbound ones with the type
			// arguments swapped, entity first and DTO second. Each outbound switch lists the same
			// member names as its inbound twin, so a listed value converted out and back returns
			// itself.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eFuncStepType, BrineNex.Common.Communications.Models.eFuncStepTypeDTO>
				(
					map: (QuanoLin.Mobile.Entities.eFuncStepType source, BrineNex.Common.Communications.Models.eFuncStepTypeDTO defaultValue) => 
					{
						switch (source)
						{
							// The single outbound case for eFuncStepType: WheTemperatureVsShowers
							// maps back to the DTO member of the same name.
							case QuanoLin.Mobile.Entities.eFuncStepType.WheTemperatureVsShowers :   return BrineNex.Common.Communications.Models.eFuncStepTypeDTO.WheTemperatureVsShowers;   

							// Any other eFuncStepType value returns the DTO default passed by the
							// caller.
							default: return defaultValue;
						}	
					}
				);
			// Outbound mapping for setting identifiers: the same thirty-five names as the inbound
			// switch, so for example ePlantSettingId.SlpHcHpMode yields
			// ePlantSettingIdDTO.SlpHcHpMode.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.ePlantSettingId, BrineNex.Common.Communications.Models.ePlantSettingIdDTO>
				(
					map: (QuanoLin.Mobile.Entities.ePlantSettingId source, BrineNex.Common.Communications.Models.ePlantSettingIdDTO defaultValue) => 
					{
						// As with the inbound switch, duplicate underlying values among the listed
						// entity members would fail to compile, since C# forbids repeated case
						// labels.
						switch (source)
						{
							// The Se group runs from here through SeNightEndMaxAsMinutes, in the
							// same order as the inbound list, though the order has no effect on
							// results.
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeAntilegionellaOnOff:       		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntilegionellaOnOff;       	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeMaxSetpointTemperature:	        		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeMaxSetpointTemperature;	        	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeMaxSetpointTemperatureMin:	    		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeMaxSetpointTemperatureMin;	    	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeMaxSetpointTemperatureMax:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeMaxSetpointTemperatureMax;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SePermanentBoostOnOff:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SePermanentBoostOnOff;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeAntiCoolingTemperature:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntiCoolingTemperature;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeAntiCoolingTemperatureMin:       		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntiCoolingTemperatureMin;       	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeAntiCoolingTemperatureMax:            		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntiCoolingTemperatureMax;            	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeAntiCoolingOnOff:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeAntiCoolingOnOff;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeNightModeOnOff:                      		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightModeOnOff;                	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeNightBeginAsMinutes:                  		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightBeginAsMinutes;               	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeNightEndAsMinutes:             		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightEndAsMinutes;         	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeHeatingRate:           		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeHeatingRate;       	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeMaxGreenSetpointTemperature:              		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeMaxGreenSetpointTemperature;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeNightBeginMinAsMinutes:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightBeginMinAsMinutes;      	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeNightBeginMaxAsMinutes:         		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightBeginMaxAsMinutes;     	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeNightEndMinAsMinutes:              		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightEndMinAsMinutes;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SeNightEndMaxAsMinutes:               		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SeNightEndMaxAsMinutes;          	
							// The Med group of five cases starts here, followed by the Slp group
							// from SlpMaxGreenTemperature.
							case QuanoLin.Mobile.Entities.ePlantSettingId.MedAntilegionellaOnOff:              		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedAntilegionellaOnOff;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.MedHeatingRate:		           		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedHeatingRate;	           	
							case QuanoLin.Mobile.Entities.ePlantSettingId.MedMaxSetpointTemperature:         		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedMaxSetpointTemperature;        	
							case QuanoLin.Mobile.Entities.ePlantSettingId.MedMaxSetpointTemperatureMin:	              		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedMaxSetpointTemperatureMin;	          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.MedMaxSetpointTemperatureMax:   			              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.MedMaxSetpointTemperatureMax;   			      
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpMaxGreenTemperature:		           		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMaxGreenTemperature;		          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpMaxSetpointTemperature: 	              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMaxSetpointTemperature; 	      	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpMaxSetpointTemperatureMin:		              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMaxSetpointTemperatureMin;		      	
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpMaxSetpointTemperatureMax:     	              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMaxSetpointTemperatureMax;     	      
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpMinSetpointTemperature:    	              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMinSetpointTemperature;    	      
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpMinSetpointTemperatureMin:               		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMinSetpointTemperatureMin;
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpMinSetpointTemperatureMax:                      		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpMinSetpointTemperatureMax;
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpAntilegionellaOnOff:                    		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpAntilegionellaOnOff;
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpPreHeatingOnOff:                 		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpPreHeatingOnOff;
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpHeatingRate:                 		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpHeatingRate;
							case QuanoLin.Mobile.Entities.ePlantSettingId.SlpHcHpMode:                 		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.SlpHcHpMode;
							// WheMarket closes the list; the market value itself is converted by
							// the eWheMarket registration below.
							case QuanoLin.Mobile.Entities.ePlantSettingId.WheMarket:                  		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.WheMarket;

							// An entity setting identifier outside the thirty-five listed returns
							// the DTO defaultValue.
							default: return defaultValue;
						}	
					}
				);
			// Outbound mapping for sequence kinds: the same twelve names as inbound, from Ch
			// through CoolVmcElec.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSequenceKind, BrineNex.Common.Communications.Models.eSequenceKindDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSequenceKind source, BrineNex.Common.Communications.Models.eSequenceKindDTO defaultValue) => 
					{
						switch (source)
						{
							// Each entity kind maps to the same-named DTO kind; for example
							// ChResistorElec yields eSequenceKindDTO.ChResistorElec.
							case QuanoLin.Mobile.Entities.eSequenceKind.Ch :     		return BrineNex.Common.Communications.Models.eSequenceKindDTO.Ch ;     		
							case QuanoLin.Mobile.Entities.eSequenceKind.Dhw :     		return BrineNex.Common.Communications.Models.eSequenceKindDTO.Dhw ;     		
							case QuanoLin.Mobile.Entities.eSequenceKind.Cool :           		return BrineNex.Common.Communications.Models.eSequenceKindDTO.Cool ;           		
							case QuanoLin.Mobile.Entities.eSequenceKind.Solar :           		return BrineNex.Common.Communications.Models.eSequenceKindDTO.Solar ;           		
							case QuanoLin.Mobile.Entities.eSequenceKind.ChHeatingPumpElec :      		return BrineNex.Common.Communications.Models.eSequenceKindDTO.ChHeatingPumpElec ;      		
							case QuanoLin.Mobile.Entities.eSequenceKind.ChResistorElec :      		return BrineNex.Common.Communications.Models.eSequenceKindDTO.ChResistorElec ;      		
							case QuanoLin.Mobile.Entities.eSequenceKind.ChBoilerGas :            		return BrineNex.Common.Communications.Models.eSequenceKindDTO.ChBoilerGas ;            		
							case QuanoLin.Mobile.Entities.eSequenceKind.DhwHeatingPumpElec :            		return BrineNex.Common.Communications.Models.eSequenceKindDTO.DhwHeatingPumpElec ;            		
							case QuanoLin.Mobile.Entities.eSequenceKind.DhwResistorElec :           		return BrineNex.Common.Communications.Models.eSequenceKindDTO.DhwResistorElec ;
							case QuanoLin.Mobile.Entities.eSequenceKind.DhwBoilerGas :           		return BrineNex.Common.Communications.Models.eSequenceKindDTO.DhwBoilerGas ;
							// ChVmcElec and CoolVmcElec are listed here as well as inbound,
							// keeping the two directions symmetric.
							case QuanoLin.Mobile.Entities.eSequenceKind.ChVmcElec:    	return BrineNex.Common.Communications.Models.eSequenceKindDTO.ChVmcElec;    	
							case QuanoLin.Mobile.Entities.eSequenceKind.CoolVmcElec:    	return BrineNex.Common.Communications.Models.eSequenceKindDTO.CoolVmcElec;    	

							// Unlisted entity kinds return the DTO default.
							default: return defaultValue;
						}	
					}
				);
			// Outbound mapping for the four periods, Last24Hours through Last12Months.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSequencePeriod, BrineNex.Common.Communications.Models.eSequencePeriodDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSequencePeriod source, BrineNex.Common.Communications.Models.eSequencePeriodDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSequencePeriod.Last24Hours:	        	return BrineNex.Common.Communications.Models.eSequencePeriodDTO.Last24Hours;	        
							case QuanoLin.Mobile.Entities.eSequencePeriod.Last7Days:        	return BrineNex.Common.Communications.Models.eSequencePeriodDTO.Last7Days;        
							case QuanoLin.Mobile.Entities.eSequencePeriod.Last30Days:    	return BrineNex.Common.Communications.Models.eSequencePeriodDTO.Last30Days;    
							case QuanoLin.Mobile.Entities.eSequencePeriod.Last12Months:       	return BrineNex.Common.Communications.Models.eSequencePeriodDTO.Last12Months;       

							// Any other period returns the DTO default.
							default: return defaultValue;
						}	
					}
				);
			// Outbound mapping for eSlpHpState: Idle, Heating, AntilegionellaOn and AntifreezeOn,
			// the same four as inbound.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSlpHpState, BrineNex.Common.Communications.Models.eSlpHpStateDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSlpHpState source, BrineNex.Common.Communications.Models.eSlpHpStateDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSlpHpState.Idle:      	return BrineNex.Common.Communications.Models.eSlpHpStateDTO.Idle;      	
							case QuanoLin.Mobile.Entities.eSlpHpState.Heating:	    return BrineNex.Common.Communications.Models.eSlpHpStateDTO.Heating;	
							case QuanoLin.Mobile.Entities.eSlpHpState.AntilegionellaOn:    	return BrineNex.Common.Communications.Models.eSlpHpStateDTO.AntilegionellaOn;    
							case QuanoLin.Mobile.Entities.eSlpHpState.AntifreezeOn: 	return BrineNex.Common.Communications.Models.eSlpHpStateDTO.AntifreezeOn; 

							// Other states return the DTO default.
							default: return defaultValue;
						}	
					}
				);
			// Outbound mapping for the five operative modes, Green through HcHp; for example the
			// entity's Auto yields eSlpOperativeModeDTO.Auto.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSlpOperativeMode, BrineNex.Common.Communications.Models.eSlpOperativeModeDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSlpOperativeMode source, BrineNex.Common.Communications.Models.eSlpOperativeModeDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.Green:    	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.Green;    
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.Comfort:       	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.Comfort;       
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.Fast:        	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.Fast;        
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.Auto:     	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.Auto;     
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.HcHp:    	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.HcHp;    

							// Unlisted modes return the DTO default.
							default: return defaultValue;
						}	
					}
				);
			// Outbound mapping for the two plant modes, Program and Manual.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSlpPlantMode, BrineNex.Common.Communications.Models.eSlpPlantModeDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSlpPlantMode source, BrineNex.Common.Communications.Models.eSlpPlantModeDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSlpPlantMode.Program:              	return BrineNex.Common.Communications.Models.eSlpPlantModeDTO.Program;              
							case QuanoLin.Mobile.Entities.eSlpPlantMode.Manual:             	return BrineNex.Common.Communications.Models.eSlpPlantModeDTO.Manual;             

							// Any other plant mode returns the DTO default.
							default: return defaultValue;
						}	
					}
				);
			// Outbound mapping for markets: the same eleven names as inbound, Undefined included.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eWheMarket, BrineNex.Common.Communications.Models.eWheMarketDTO>
				(
					map: (QuanoLin.Mobile.Entities.eWheMarket source, BrineNex.Common.Communications.Models.eWheMarketDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eWheMarket.MktOc :      				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktOc ;     	
							case QuanoLin.Mobile.Entities.eWheMarket.MktEu:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktEu;       	
							case QuanoLin.Mobile.Entities.eWheMarket.MktSp:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktSp;       	
							case QuanoLin.Mobile.Entities.eWheMarket.MktIn:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktIn;       	
							case QuanoLin.Mobile.Entities.eWheMarket.MktVn:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktVn;       	
							case QuanoLin.Mobile.Entities.eWheMarket.MktRu:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktRu;       	
							case QuanoLin.Mobile.Entities.eWheMarket.MktUk:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktUk;       	
							// The entity's Undefined maps explicitly to the DTO's Undefined, so it
							// never depends on the supplied default.
							case QuanoLin.Mobile.Entities.eWheMarket.Undefined: 				return BrineNex.Common.Communications.Models.eWheMarketDTO.Undefined; 
							case QuanoLin.Mobile.Entities.eWheMarket.MktSr:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktSr;       	
							case QuanoLin.Mobile.Entities.eWheMarket.MktFr:				        return BrineNex.Common.Communications.Models.eWheMarketDTO.MktFr;				
							case QuanoLin.Mobile.Entities.eWheMarket.MktCn:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.MktCn;

							// Markets with no case return the DTO default.
							default: return defaultValue;
						}	
					}
				);
			// Outbound mapping for the six types, the last of the eighteen registrations Load
			// makes.
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eWheType, BrineNex.Common.Communications.Models.eWheTypeDTO>
				(
					map: (QuanoLin.Mobile.Entities.eWheType source, BrineNex.Common.Communications.Models.eWheTypeDTO defaultValue) => 
					{
						switch (source)
						{
							// Each entity type maps to the same-named DTO type; for example
							// SplitLongPipe yields eWheTypeDTO.SplitLongPipe.
							case QuanoLin.Mobile.Entities.eWheType.Velis:             return BrineNex.Common.Communications.Models.eWheTypeDTO.Velis;                   
							case QuanoLin.Mobile.Entities.eWheType.SuperEfficient:             return BrineNex.Common.Communications.Models.eWheTypeDTO.SuperEfficient;                   
							case QuanoLin.Mobile.Entities.eWheType.Med:             return BrineNex.Common.Communications.Models.eWheTypeDTO.Med;                   
							case QuanoLin.Mobile.Entities.eWheType.SplitLongPipe:             return BrineNex.Common.Communications.Models.eWheTypeDTO.SplitLongPipe;                   
							case QuanoLin.Mobile.Entities.eWheType.Andris:             return BrineNex.Common.Communications.Models.eWheTypeDTO.Andris;                   
							case QuanoLin.Mobile.Entities.eWheType.PowerRussis:             return BrineNex.Common.Communications.Models.eWheTypeDTO.PowerRussis;                   

							// An entity type outside the six listed returns the DTO default,
							// matching the fallback used by every other function in this method.
							default: return defaultValue;
						}	
					}
				);
		}
	}
}
