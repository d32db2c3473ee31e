namespace UtilsLite
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Diagnostics;
    using Patterns;
    using Extensions;
    using Collections;

    /// <summary>
    /// Mimics constructor requirements.
    /// Any type that derives from this must have a public parameterless constructor that passes a string, to represent the unique ID, to the base constructor.
    /// That will be the module's ID.
    /// </summary>
    public abstract class ModuleBase : InjectableBase
    {
        #region FIELDS
        private readonly string m_id;
        #endregion

        #region CTOR
        /// <summary>Creates a new Module with a unique ID.</summary>
        /// <param name="id">Unique ID between modules</param>
        protected ModuleBase(string id)
        {
            Check.That<PreCondition>().WithId("150109125747").IsNotNullOrEmpty(id);
            m_id = id;
        }
        #endregion

        #region ABSTRACT

        /// <summary>
        /// Called by the component loader to start the Modules of the component.
        /// Don't call directly unless you know what you're doing.
        /// Must be thread safe.
        /// </summary>
        public abstract void Run(params object[] args);
        #endregion

        #region VIRTUAL PROPERTIES
        /// <summary>
        /// Modules are run in order of Priority (desc) then Id (asc) 
        /// </summary>
        public virtual int Priority { get { return 0; } }

        #endregion

        #region PROPERTIES

        /// <summary> Unique ID of the module </summary>
        public string Id
        {
            get { return m_id; }
        }
        #endregion

        #region UTILS
        /// <summary>Finds all modules in an assembly</summary>
        /// <typeparam name="TModule">Type of the Modules</typeparam>
        /// <param name="assembly">Assembly to search in</param>
        /// <returns>All Modules of type TModule found in assembly</returns>
        public static IList<TModule> Find<TModule>(Assembly assembly) where TModule : ModuleBase
        {
            Check.That<PreCondition>().WithId("150109130240").IsNotNull(assembly);
            return (from type in assembly.GetTypes() where (!type.IsAbstract) && type.IsSubclassOf(typeof(TModule)) select Activator.CreateInstance(type) as TModule).ToArray();
        }
        /// <summary>Finds all modules in an assembly</summary>
        /// <param name="assembly">Assembly to search in</param>
        /// <returns>All Modules found in assembly</returns>
        public static IList<ModuleBase> Find(Assembly assembly)
        {
            Check.That<PreCondition>().WithId("150109130240").IsNotNull(assembly);
            return (from type in assembly.GetTypes() where (!type.IsAbstract) && type.IsSubclassOf(typeof(ModuleBase)) select Activator.CreateInstance(type) as ModuleBase).ToArray();
        }
        #endregion
    }

    #region RUNONCE MODULE
    public abstract class RunOnceModuleBase : ModuleBase
    {
        #region PRIVATE
        private static readonly HashSet<Type> ms_runModules = new HashSet<Type>();
        #endregion
        #region CTOR
        protected RunOnceModuleBase(string id) : base(id) { }
        #endregion

        #region OVERRIDES
        public override void Run(params object[] args)
        {
            lock (ms_runModules)
                if (!ms_runModules.Add(this.GetType())) return;
            _RunOnce(args);
        }
        #endregion

        #region ABSTRACT
        protected abstract void _RunOnce(object[] args);
        #endregion
    }
    #endregion
    
    #region MAPPER MODULE
    public abstract class AutoMapperConfigModuleBase : RunOnceModuleBase
    {
        protected AutoMapperConfigModuleBase() : base("AutomapperConfig") { }
    }
    #endregion
}
