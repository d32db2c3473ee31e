/*
 * Copies data between entities and their database records through one registry. The constructor
 * registers one delegate per ordered pair of source and destination types, wrapping each typed
 * method as an object-based delegate. Map then looks up the delegate for its exact pair of type
 * arguments and calls it. Every pair is registered in both directions, so data can be mapped
 * either way.
 */
using System;
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;
using QuanoLin.Mobile.Repositories.SQLiteDb.DbRecords;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

namespace QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure
{
    public class SqlObjMapper : ISqlObjMapper
    {
        /// <summary>
        /// Keyed on the (source, destination) Type pair. Tuple compares by its items, so a new
        /// tuple built from the same two types finds the entry.
        /// </summary>
        private readonly Dictionary<Tuple<Type, Type>, Func<object, object, object>> m_dict = new Dictionary<Tuple<Type, Type>, Func<object, object, object>>();

        private readonly SqlObjMapperImpl m_impl = new SqlObjMapperImpl();

        public SqlObjMapper()
        {
            // The method group m_impl.Map binds by overload resolution to the overload matching
            // each TSource and TDest pair.
            this._Register<PlantData, PlantDataRecord>(m_impl.Map);
            this._Register<SePlantData, SePlantDataRecord>(m_impl.Map);
            this._Register<SlpPlantData, SlpPlantDataRecord>(m_impl.Map);
            this._Register<MedPlantData, MedPlantDataRecord>(m_impl.Map);
            this._Register<Login, LoginRecord>(m_impl.Map);
            this._Register<Plant, PlantRecord>(m_impl.Map);
            this._Register<BusErrorRecord, BusError>(m_impl.Map);
            this._Register<TimeProg, TimeProgRecord>(m_impl.Map);
            this._Register<SlpTimeProg, SlpTimeProgRecord>(m_impl.Map);
            this._Register<Scenario, ScenarioRecord>(m_impl.Map);
            this._Register<SlpScenario, SlpScenarioRecord>(m_impl.Map);
            this._Register<SequenceRecord, Sequence>(m_impl.Map);
            this._Register<Preference, PreferenceRecord>(m_impl.Map);
            this._Register<FuncStepItem, FuncStepItemRecord>(m_impl.Map);
            this._Register<PlantSetting, PlantSettingRecord>(m_impl.Map);

            this._Register<PlantDataRecord, PlantData>(m_impl.Map);
            this._Register<SePlantDataRecord, SePlantData>(m_impl.Map);
            this._Register<SlpPlantDataRecord, SlpPlantData>(m_impl.Map);
            this._Register<MedPlantDataRecord, MedPlantData>(m_impl.Map);
            this._Register<LoginRecord, Login>(m_impl.Map);
            this._Register<PlantRecord, Plant>(m_impl.Map);
            this._Register<BusError, BusErrorRecord>(m_impl.Map);
            this._Register<TimeProgRecord, TimeProg>(m_impl.Map);
            this._Register<SlpTimeProgRecord, SlpTimeProg>(m_impl.Map);
            this._Register<ScenarioRecord, Scenario>(m_impl.Map);
            this._Register<SlpScenarioRecord, SlpScenario>(m_impl.Map);
            this._Register<Sequence, SequenceRecord>(m_impl.Map);
            this._Register<PreferenceRecord, Preference>(m_impl.Map);
            this._Register<FuncStepItemRecord, FuncStepItem>(m_impl.Map);
            this._Register<PlantSettingRecord, PlantSetting>(m_impl.Map);
        }

        private void _Register<TSource, TDest>(Func<TSource, TDest, TDest> mapperFunc)
        {
            Check.That<PreCondition>().WithId("180316175841").IsNotNull(mapperFunc);

            Tuple<Type, Type> key = new Tuple<Type, Type>(typeof(TSource), typeof(TDest));

            // Dictionary.Add throws on a duplicate key, so registering the same direction twice
            // fails in the constructor. The wrapper casts the objects back to their typed form
            // before calling the mapping.
            m_dict.Add(key, (src, dest) => mapperFunc((TSource)src, (TDest)dest));
        }

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            Check.That<PreCondition>().WithId("710201001215").IsNotNull(source);

            Check.That<PreCondition>().WithId("710201001216").IsNotNull(destination);

            // The key is built from the generic type arguments, not the runtime types, so a
            // derived object passed as its base type looks up the base pair.
            Tuple<Type, Type> key = new Tuple<Type, Type>(typeof(TSource), typeof(TDestination));

            Func<object, object, object> mapper = m_dict.GetValueOrDefault(key, () => null);

            // An unregistered pair yields null from the lookup and stops at this assertion rather
            // than throwing KeyNotFoundException.
            Check.That<Assertion>().WithId("180319094115").IsNotNull(mapper);

            return (TDestination)mapper(source, destination);
        }
    }
}
