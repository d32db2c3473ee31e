namespace QuanoLin.Mobile
{
	public static class EnumMapperLoader
	{
		public static void Load()
		{
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eFuncStepTypeDTO, QuanoLin.Mobile.Entities.eFuncStepType>
				(
					map: (BrineNex.Common.Communications.Models.eFuncStepTypeDTO source, QuanoLin.Mobile.Entities.eFuncStepType defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.eFuncStepTypeDTO.eFuncTp_DhwComfortPwrProfile:  return QuanoLin.Mobile.Entities.eFuncStepType.eFuncTp_DhwComfortPwrProfile_Restricted;

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.ePlantSettingIdDTO, QuanoLin.Mobile.Entities.ePlantSettingId>
				(
					map: (BrineNex.Common.Communications.Models.ePlantSettingIdDTO source, QuanoLin.Mobile.Entities.ePlantSettingId defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_BVV_TempSetpoint:  	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_BVV_TempSetpoint;							  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_DisplayUnits:         	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_DisplayUnits;							  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FglControlSystem:     	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FglControlSystem;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FglHeatingCurve:      	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FglHeatingCurve;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FglMaxTSetpoint:      	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FglMaxTSetpoint;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FglMinTSetpoint:      	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FglMinTSetpoint;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_PhotovoltaicSystem:   	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_PhotovoltaicSystem;				  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_SYS_ClockMode:        	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_SYS_ClockMode;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_VL_Heating_Type:      	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_VL_Heating_Type;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_SYS_PWD:              	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_SYS_PWD;							  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_LanguageKey:         	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_LanguageKey;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_EcoEnableCode:     	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_EcoEnableCode;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_Temp_Antifreeze:  	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_Temp_Antifreeze;				  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_SummerWinter:     	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_SummerWinter;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_ScreedDryingCode:  	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_ScreedDryingCode;				  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_AF_PumpManagement:  	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_AF_PumpManagement;				  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_AF_ProbeType:       	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_AF_ProbeType;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_HPump_CapFcMin:        	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_HPump_CapFcMin;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_HPump_PwrCapMax:       	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_HPump_PwrCapMax;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FwHeater_On:		    	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FwHeater_On;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FwHeater_PwrMax:  	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FwHeater_PwrMax;					  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_SlpHpCtr_On:	      	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_SlpHpCtr_On;						  	
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_FC:   			    return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_FC;								
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_Active:		    	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_Active;							
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_PriorityCold: 	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_PriorityCold;					
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_HPump_LF_Mode:		    return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_HPump_LF_Mode;						
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_DHWT_Temp:     	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_DHWT_Temp;						
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_PriorityHot:    return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_PriorityHot;					
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_AntiLegionella:     	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_AntiLegionella;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_EcoMode:            	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_EcoMode;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_NightMode:          	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_NightMode;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_ShowerNumber:       	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_ShowerNumber;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_MaxTSetpoint:       	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_MaxTSetpoint;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_MinTSetpoint:       	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_MinTSetpoint;
							case BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_HolidayMode:        	return QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_HolidayMode;

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSequenceKindDTO, QuanoLin.Mobile.Entities.eSequenceKind>
				(
					map: (BrineNex.Common.Communications.Models.eSequenceKindDTO source, QuanoLin.Mobile.Entities.eSequenceKind defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_DhwDailySummer :     		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_DhwDailySummer ;     		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_DhwDailyWinter :     		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_DhwDailyWinter ;     		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_DhwSummer :           		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_DhwSummer ;           		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_DhwWinter :           		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_DhwWinter ;           		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_HpDailySummer :      		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_HpDailySummer ;      		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_HpDailyWinter :      		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_HpDailyWinter ;      		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_HpSummer :            		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_HpSummer ;            		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_HpWinter :            		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_HpWinter ;            		
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_StdSummer :           		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_StdSummer ;
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_StdWinter :           		return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_StdWinter ;
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_StdSummerDailyProfile:    	return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_StdSummerDailyProfile;    	
							case BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKing_StdWinterDailyProfile:    	return QuanoLin.Mobile.Entities.eSequenceKind.eSeqKing_StdWinterDailyProfile;    	

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSequencePeriodDTO, QuanoLin.Mobile.Entities.eSequencePeriod>
				(
					map: (BrineNex.Common.Communications.Models.eSequencePeriodDTO source, QuanoLin.Mobile.Entities.eSequencePeriod defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.eSequencePeriodDTO.eSeqPeriod_DAILY:	        	return QuanoLin.Mobile.Entities.eSequencePeriod.eSeqPeriod_DAILY;	        
							case BrineNex.Common.Communications.Models.eSequencePeriodDTO.eSeqPeriod_FRIDAY:        	return QuanoLin.Mobile.Entities.eSequencePeriod.eSeqPeriod_FRIDAY;        
							case BrineNex.Common.Communications.Models.eSequencePeriodDTO.eSeqPeriod_MON_TO_FRI:    	return QuanoLin.Mobile.Entities.eSequencePeriod.eSeqPeriod_MON_TO_FRI;    
							case BrineNex.Common.Communications.Models.eSequencePeriodDTO.eSeqPeriod_SAT_SUN:       	return QuanoLin.Mobile.Entities.eSequencePeriod.eSeqPeriod_SAT_SUN;       

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSlpHpStateDTO, QuanoLin.Mobile.Entities.eSlpHpState>
				(
					map: (BrineNex.Common.Communications.Models.eSlpHpStateDTO source, QuanoLin.Mobile.Entities.eSlpHpState defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.eSlpHpStateDTO.eSlpHpState_Idle:      	return QuanoLin.Mobile.Entities.eSlpHpState.eSlpHpState_Idle;      	
							case BrineNex.Common.Communications.Models.eSlpHpStateDTO.eSlpHpState_Unknown:	    return QuanoLin.Mobile.Entities.eSlpHpState.eSlpHpState_Unknown;	
							case BrineNex.Common.Communications.Models.eSlpHpStateDTO.eSlpHpState_Working:    	return QuanoLin.Mobile.Entities.eSlpHpState.eSlpHpState_Working;    
							case BrineNex.Common.Communications.Models.eSlpHpStateDTO.eSlpHpState_WorkingAux: 	return QuanoLin.Mobile.Entities.eSlpHpState.eSlpHpState_WorkingAux; 

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSlpOperativeModeDTO, QuanoLin.Mobile.Entities.eSlpOperativeMode>
				(
					map: (BrineNex.Common.Communications.Models.eSlpOperativeModeDTO source, QuanoLin.Mobile.Entities.eSlpOperativeMode defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.eSlpOpMode_Manual:    	return QuanoLin.Mobile.Entities.eSlpOperativeMode.eSlpOpMode_Manual;    
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.eSlpOpMode_Off:       	return QuanoLin.Mobile.Entities.eSlpOperativeMode.eSlpOpMode_Off;       
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.eSlpOpMode_On:        	return QuanoLin.Mobile.Entities.eSlpOperativeMode.eSlpOpMode_On;        
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.eSlpOpMode_Timer:     	return QuanoLin.Mobile.Entities.eSlpOperativeMode.eSlpOpMode_Timer;     
							case BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.elpOpMode_Unknown:    	return QuanoLin.Mobile.Entities.eSlpOperativeMode.elpOpMode_Unknown;    

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eSlpPlantModeDTO, QuanoLin.Mobile.Entities.eSlpPlantMode>
				(
					map: (BrineNex.Common.Communications.Models.eSlpPlantModeDTO source, QuanoLin.Mobile.Entities.eSlpPlantMode defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.eSlpPlantModeDTO.eSlpPlMode_CH:              	return QuanoLin.Mobile.Entities.eSlpPlantMode.eSlpPlMode_CH;              
							case BrineNex.Common.Communications.Models.eSlpPlantModeDTO.eSlpPlMode_DHW:             	return QuanoLin.Mobile.Entities.eSlpPlantMode.eSlpPlMode_DHW;             

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eWheMarketDTO, QuanoLin.Mobile.Entities.eWheMarket>
				(
					map: (BrineNex.Common.Communications.Models.eWheMarketDTO source, QuanoLin.Mobile.Entities.eWheMarket defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_AUS :      			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_AUS ;     	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_BE:        			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_BE;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_IT:        			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_IT;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_NL:        			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_NL;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_NZ:        			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_NZ;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_RU:        			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_RU;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_UK:        			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_UK;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_Undefined: 			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_Undefined;
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_DE:        			return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_DE;       	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_FR:		    		return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_FR;	    	
							case BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_TW: 					return QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_TW; 					

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<BrineNex.Common.Communications.Models.eWheTypeDTO, QuanoLin.Mobile.Entities.eWheType>
				(
					map: (BrineNex.Common.Communications.Models.eWheTypeDTO source, QuanoLin.Mobile.Entities.eWheType defaultValue) => 
					{
						switch (source)
						{
							case BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_1:            return QuanoLin.Mobile.Entities.eWheType.eWheType_1;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_2:            return QuanoLin.Mobile.Entities.eWheType.eWheType_2;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_3:            return QuanoLin.Mobile.Entities.eWheType.eWheType_3;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_4:            return QuanoLin.Mobile.Entities.eWheType.eWheType_4;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_5:            return QuanoLin.Mobile.Entities.eWheType.eWheType_5;           	
							case BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_6:            return QuanoLin.Mobile.Entities.eWheType.eWheType_6;          	

							default: return defaultValue;
						}	
					}
				);

			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eFuncStepType, BrineNex.Common.Communications.Models.eFuncStepTypeDTO>
				(
					map: (QuanoLin.Mobile.Entities.eFuncStepType source, BrineNex.Common.Communications.Models.eFuncStepTypeDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eFuncStepType.eFuncTp_DhwComfortPwrProfile_Restricted :   return BrineNex.Common.Communications.Models.eFuncStepTypeDTO.eFuncTp_DhwComfortPwrProfile;   

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.ePlantSettingId, BrineNex.Common.Communications.Models.ePlantSettingIdDTO>
				(
					map: (QuanoLin.Mobile.Entities.ePlantSettingId source, BrineNex.Common.Communications.Models.ePlantSettingIdDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_BVV_TempSetpoint:       		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_BVV_TempSetpoint;       	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_DisplayUnits:	        		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_DisplayUnits;	        	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FglControlSystem:	    		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FglControlSystem;	    	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FglHeatingCurve:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FglHeatingCurve;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FglMaxTSetpoint:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FglMaxTSetpoint;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FglMinTSetpoint:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FglMinTSetpoint;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_PhotovoltaicSystem:       		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_PhotovoltaicSystem;       	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_SYS_ClockMode:            		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_SYS_ClockMode;            	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_VL_Heating_Type:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_VL_Heating_Type;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_SYS_PWD:                      		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_SYS_PWD;                	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_LanguageKey:                  		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_LanguageKey;               	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_EcoEnableCode:             		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_EcoEnableCode;         	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_Temp_Antifreeze:           		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_Temp_Antifreeze;       	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_SummerWinter:              		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_SummerWinter;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_ScreedDryingCode:          		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_ScreedDryingCode;      	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_AF_PumpManagement:         		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_AF_PumpManagement;     	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_CH_AF_ProbeType:              		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_CH_AF_ProbeType;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_HPump_CapFcMin:               		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_HPump_CapFcMin;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_HPump_PwrCapMax:              		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_HPump_PwrCapMax;          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FwHeater_On:		           		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FwHeater_On;	           	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_FwHeater_PwrMax:         		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_FwHeater_PwrMax;        	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_SlpHpCtr_On:	              		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_SlpHpCtr_On;	          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_FC:   			              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_FC;   			      
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_Active:		           		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_Active;		          	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_PriorityCold: 	              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_PriorityCold; 	      	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_HPump_LF_Mode:		              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_HPump_LF_Mode;		      	
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_DHWT_Temp:     	              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_DHWT_Temp;     	      
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_STA_PriorityHot:    	              	return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_STA_PriorityHot;    	      
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_AntiLegionella:               		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_AntiLegionella;
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_EcoMode:                      		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_EcoMode;
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_NightMode:                    		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_NightMode;
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_ShowerNumber:                 		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_ShowerNumber;
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_MaxTSetpoint:                 		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_MaxTSetpoint;
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_MinTSetpoint:                 		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_MinTSetpoint;
							case QuanoLin.Mobile.Entities.ePlantSettingId.ePlantSettingId_HolidayMode:                  		return BrineNex.Common.Communications.Models.ePlantSettingIdDTO.ePlantSettingId_HolidayMode;

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSequenceKind, BrineNex.Common.Communications.Models.eSequenceKindDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSequenceKind source, BrineNex.Common.Communications.Models.eSequenceKindDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_DhwDailySummer :     		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_DhwDailySummer ;     		
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_DhwDailyWinter :     		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_DhwDailyWinter ;     		
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_DhwSummer :           		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_DhwSummer ;           		
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_DhwWinter :           		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_DhwWinter ;           		
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_HpDailySummer :      		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_HpDailySummer ;      		
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_HpDailyWinter :      		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_HpDailyWinter ;      		
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_HpSummer :            		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_HpSummer ;            		
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_HpWinter :            		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_HpWinter ;            		
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_StdSummer :           		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_StdSummer ;
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_StdWinter :           		return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_StdWinter ;
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKind_StdSummerDailyProfile:    	return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKind_StdSummerDailyProfile;    	
							case QuanoLin.Mobile.Entities.eSequenceKind.eSeqKing_StdWinterDailyProfile:    	return BrineNex.Common.Communications.Models.eSequenceKindDTO.eSeqKing_StdWinterDailyProfile;    	

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSequencePeriod, BrineNex.Common.Communications.Models.eSequencePeriodDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSequencePeriod source, BrineNex.Common.Communications.Models.eSequencePeriodDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSequencePeriod.eSeqPeriod_DAILY:	        	return BrineNex.Common.Communications.Models.eSequencePeriodDTO.eSeqPeriod_DAILY;	        
							case QuanoLin.Mobile.Entities.eSequencePeriod.eSeqPeriod_FRIDAY:        	return BrineNex.Common.Communications.Models.eSequencePeriodDTO.eSeqPeriod_FRIDAY;        
							case QuanoLin.Mobile.Entities.eSequencePeriod.eSeqPeriod_MON_TO_FRI:    	return BrineNex.Common.Communications.Models.eSequencePeriodDTO.eSeqPeriod_MON_TO_FRI;    
							case QuanoLin.Mobile.Entities.eSequencePeriod.eSeqPeriod_SAT_SUN:       	return BrineNex.Common.Communications.Models.eSequencePeriodDTO.eSeqPeriod_SAT_SUN;       

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSlpHpState, BrineNex.Common.Communications.Models.eSlpHpStateDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSlpHpState source, BrineNex.Common.Communications.Models.eSlpHpStateDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSlpHpState.eSlpHpState_Idle:      	return BrineNex.Common.Communications.Models.eSlpHpStateDTO.eSlpHpState_Idle;      	
							case QuanoLin.Mobile.Entities.eSlpHpState.eSlpHpState_Unknown:	    return BrineNex.Common.Communications.Models.eSlpHpStateDTO.eSlpHpState_Unknown;	
							case QuanoLin.Mobile.Entities.eSlpHpState.eSlpHpState_Working:    	return BrineNex.Common.Communications.Models.eSlpHpStateDTO.eSlpHpState_Working;    
							case QuanoLin.Mobile.Entities.eSlpHpState.eSlpHpState_WorkingAux: 	return BrineNex.Common.Communications.Models.eSlpHpStateDTO.eSlpHpState_WorkingAux; 

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSlpOperativeMode, BrineNex.Common.Communications.Models.eSlpOperativeModeDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSlpOperativeMode source, BrineNex.Common.Communications.Models.eSlpOperativeModeDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.eSlpOpMode_Manual:    	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.eSlpOpMode_Manual;    
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.eSlpOpMode_Off:       	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.eSlpOpMode_Off;       
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.eSlpOpMode_On:        	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.eSlpOpMode_On;        
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.eSlpOpMode_Timer:     	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.eSlpOpMode_Timer;     
							case QuanoLin.Mobile.Entities.eSlpOperativeMode.elpOpMode_Unknown:    	return BrineNex.Common.Communications.Models.eSlpOperativeModeDTO.elpOpMode_Unknown;    

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eSlpPlantMode, BrineNex.Common.Communications.Models.eSlpPlantModeDTO>
				(
					map: (QuanoLin.Mobile.Entities.eSlpPlantMode source, BrineNex.Common.Communications.Models.eSlpPlantModeDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eSlpPlantMode.eSlpPlMode_CH:              	return BrineNex.Common.Communications.Models.eSlpPlantModeDTO.eSlpPlMode_CH;              
							case QuanoLin.Mobile.Entities.eSlpPlantMode.eSlpPlMode_DHW:             	return BrineNex.Common.Communications.Models.eSlpPlantModeDTO.eSlpPlMode_DHW;             

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eWheMarket, BrineNex.Common.Communications.Models.eWheMarketDTO>
				(
					map: (QuanoLin.Mobile.Entities.eWheMarket source, BrineNex.Common.Communications.Models.eWheMarketDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_AUS :      				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_AUS ;     	
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_BE:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_BE;       	
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_IT:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_IT;       	
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_NL:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_NL;       	
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_NZ:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_NZ;       	
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_RU:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_RU;       	
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_UK:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_UK;       	
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_Undefined: 				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_Undefined; 
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_DE:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_DE;       	
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_FR:				        return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_FR;				
							case QuanoLin.Mobile.Entities.eWheMarket.eWheMarket_TW:        				return BrineNex.Common.Communications.Models.eWheMarketDTO.eWheMarket_TW;

							default: return defaultValue;
						}	
					}
				);
			UtilsLite.EnumMapper.RegisterMappingFunc<QuanoLin.Mobile.Entities.eWheType, BrineNex.Common.Communications.Models.eWheTypeDTO>
				(
					map: (QuanoLin.Mobile.Entities.eWheType source, BrineNex.Common.Communications.Models.eWheTypeDTO defaultValue) => 
					{
						switch (source)
						{
							case QuanoLin.Mobile.Entities.eWheType.eWheType_1:             return BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_1;                   
							case QuanoLin.Mobile.Entities.eWheType.eWheType_2:             return BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_2;                   
							case QuanoLin.Mobile.Entities.eWheType.eWheType_3:             return BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_3;                   
							case QuanoLin.Mobile.Entities.eWheType.eWheType_4:             return BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_4;                   
							case QuanoLin.Mobile.Entities.eWheType.eWheType_5:             return BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_5;                   
							case QuanoLin.Mobile.Entities.eWheType.eWheType_6:             return BrineNex.Common.Communications.Models.eWheTypeDTO.eWheType_6;                   

							default: return defaultValue;
						}	
					}
				);
		}
	}
}
