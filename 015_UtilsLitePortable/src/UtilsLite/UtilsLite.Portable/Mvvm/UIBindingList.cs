using System;
using System.Collections.Generic;
using System.Linq;

using UtilsLite.Diagnostics;
using UtilsLite.Extensions;



namespace UtilsLite.Patterns.Mvvm
   {
   public class UIBindingList<TModel> : DiagnosableObject, IUIBindingList where TModel : VwModel
      {
      /// <summary>Needed for <see cref="TwoWayBindingBuilder{TProp}"/>.</summary>
      public class OneWayBindingBuilder<TProp>
         {
         //=== Fields.......................................................................................
         private readonly UIBindingList<TModel> m_bindingList;
         private readonly Func<TModel, ObservableProperty<TProp>> m_propGetter;
         private readonly Func<TModel, IMvvmCommandBase> m_cmdGetter;
         protected Action<TProp> m_toUIElement;
         protected Action<ObservableProperty<TProp>> m_fromUIElement;


         //=== Life cycle...................................................................................

         internal OneWayBindingBuilder(UIBindingList<TModel> bindingList, Func<TModel, ObservableProperty<TProp>> propGetter)
            {
            Check.That<PreCondition>()
                 .WithId("170402190415").IsNotNull(bindingList)
                 .WithId("170402190428").IsNotNull(propGetter);

            m_bindingList = bindingList;
            m_propGetter = propGetter;
            }


         // For commands.
         internal OneWayBindingBuilder(UIBindingList<TModel> bindingList, Func<TModel, IMvvmCommandBase> cmdGetter)
            {
            Check.That<PreCondition>()
                 .WithId("170403122001").IsNotNull(bindingList)
                 .WithId("170403122004").IsNotNull(cmdGetter);

            m_bindingList = bindingList;
            m_cmdGetter = cmdGetter;
            }


         //=== Methods......................................................................................

         public OneWayBindingBuilder<TProp> ToUIElement(Action<TProp> set)
            {
            m_toUIElement = set;
            return this;
            }



         public void Add()
            {
            m_bindingList.m_list.Add(_Build());
            }

         //=== Implementation...............................................................................


         private IUIBinding _Build()
            {
            if (m_propGetter != null)
               return new UIBinding<TProp>(m_propGetter(m_bindingList.m_model), m_toUIElement, m_fromUIElement);
            return new UIBinding<TProp>(m_cmdGetter(m_bindingList.m_model).Enabled,
                                        m_toUIElement, (Action<ObservableProperty<TProp>>)null);
            }
         }



      /// <remarks>Used by <see cref="Binding{TProp}"/>.</remarks>
      public class TwoWayBindingBuilder<TProp> : OneWayBindingBuilder<TProp>
         {
         //=== Life cycle...................................................................................

         public TwoWayBindingBuilder(UIBindingList<TModel> bindingList,
                                     Func<TModel, ObservableProperty<TProp>> propGetter) :
            base(bindingList, propGetter)
            { }


         //=== Methods......................................................................................


         public TwoWayBindingBuilder<TProp> ToModelProperty(Action<ObservableProperty<TProp>> action)
            {
            m_fromUIElement = action;
            return this;
            }



         /// <summary>
         /// Used when the model property and the UI element are of different types.
         /// </summary>
         public new TwoWayBindingBuilder<TProp> ToUIElement(Action<TProp> set)
            {
            m_toUIElement = set;
            return this;
            }
         }

      //=== Fields...........................................................................................
      private readonly TModel m_model;
      private bool m_refreshingUI;
      private int m_count;
      private readonly List<IUIBinding> m_list = new List<IUIBinding>();

      //=== Life cycle ......................................................................................

      public UIBindingList(TModel model)
         {
         Check.That<PreCondition>().WithId("170401152352").IsNotNull(model);

         m_model = model;
         }


      //=== Methods -> public ...............................................................................
      /// <summary>Obtains the data from the model when the model changes or when the user makes changes in the UI.</summary>
      public TwoWayBindingBuilder<TProp> Binding<TProp>(Func<TModel, ObservableProperty<TProp>> propGetter)
         {
         m_count++;
         return new TwoWayBindingBuilder<TProp>(this, propGetter);
         }


      public OneWayBindingBuilder<Boolean> Binding(Func<TModel, IMvvmCommandBase> cmdGetter)
         {
         m_count++;
         return new OneWayBindingBuilder<Boolean>(this, cmdGetter);
         }



      public void PropagateModelChangesToUI(VwModel source, String propertyName)
         {
         Check.That<Assertion>().WithId("190315100106").IsTrue(m_count == m_list.Count);

         if ((object)source != (object)m_model)
            return; // Since UIBindingList instances are stored in weak tables, the model may be reutilized multiple times.

         try
            {
            // Propagates the property values from the model to the UI (watch for UI reentrancies).
            if (propertyName.IsNullOrBlank())
               m_list.Each(x => x.ToUIElement());
            else
               m_list.Where(x => x.PropertyName == propertyName).Each(x => x.ToUIElement());
            }
         catch (Exception e)
            {
            ExceptionManager.Manage(e);
            if (VwModel.SuppressExceptions == false)
               {
               ExceptionHelper.PreserveStackTrace(e);
               throw;
               }
            }
         }


      /// <summary>
      /// Propagates the data from the UI to the model, initialization of model properties in VwModel
      /// constructors fo example.
      /// </summary>
      public void PropagateUIChangesToModel()
         {
         if (m_refreshingUI)
            return; // Prevents to modify model properties when creating objetcs at the model level.

         Check.That<Assertion>().WithId("190315100036").IsTrue(m_count == m_list.Count);

         foreach (IUIBinding binding in m_list)
            binding.ToModelProperty();
         }



      /// <param name="predicate">
      /// Is passed the name of the model property.
      /// It must return 'true' if the binding should be updated, 'false' otherwise.
      /// </param>
      public void PropagateUIChangesToModel(Func<String, Boolean> predicate)
         {
         Check.That<PreCondition>().WithId("170516120025").IsNotNull(predicate);

         if (m_refreshingUI)
            return; // Prevents to modify model properties when creating objetcs at the model level.

         foreach (IUIBinding binding in m_list)
            {
            if (predicate(binding.PropertyName))
               binding.ToModelProperty();
            }
         }


      /// <summary>
      /// Refreshes the associated UI:
      /// (a) Re-evaluates all the commands
      /// (b) Updates the UI elements with the model → UI bindings.
      /// While <see cref="RefreshingUI"/> is true, <see cref="PropagateUIChangesToModel()"/> does nothing for both two-ways
      /// and one-way bindings.
      /// </summary>
      public void RefreshUI()
         {
         using (DisposableAction.Create(() => { m_refreshingUI = true; }, () => { m_refreshingUI = false; }))
            {
            m_model.Commands.Each(cmd => cmd.Evaluate());
            m_list.Each(x => x.ToUIElement());
            }
         }


      //=== Methods -> implement IUIBindingList .............................................................

      public VwModel Model
         {
         get { return m_model; }
         }


      //=== Properties.......................................................................................

      public Boolean RefreshingUI
         {
         get { return m_refreshingUI; }
         }


      //=== Methods..........................................................................................

      public void Add(IUIBinding binding)
         {
         Check.That<PreCondition>().WithId("171019153021").IsNotNull(binding);

         m_count++;
         m_list.Add(binding);
         }
      }
   }
