/*
 * Binds view-model properties and callbacks to values held in ViewModelLocator.Instance.State and
 * keeps them current through MvvmLight messages. Registration methods resolve a path into a
 * PathWithParams (using StateParams when set, otherwise the active params), subscribe a messenger
 * handler, record the subscription in _Actions and may push the current value at once. Properties
 * marked with VnaStatePropertyAttribute are found by reflection and wired or refreshed in bulk.
 * Assigning StateParams re-reads those properties, and UnRegister drops every messenger
 * subscription of the instance.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.Model;
using VnaApplication.ViewModel.Messages;
using System.Reflection;
using log4net;

namespace VnaApplication.ViewModel.Common
{
    public class VnaViewModelBase : ViewModelBase
    {
        static readonly ILog _log = LogManager.GetLogger("VnaViewModelBase");

        /// <summary>
        /// Bools and non-primitive values such as strings pass through unchanged; int, uint and
        /// double go through Convert to the same type, while other primitives like long or float
        /// throw NotSupportedException. A null value reaches GetType and throws.
        /// </summary>
        public object ConvertValue(object value)
        {
            if (value is bool || !value.GetType().IsPrimitive)
                return value;
            else if (value is int)
                return Convert.ToInt32(value);
            else if (value is uint)
                return Convert.ToUInt32(value);
            else if (value is double)
                return Convert.ToDouble(value);
            else
                throw new NotSupportedException(String.Format(" ConvertValue don't support {0}", value.GetType()));
        }

        /// <summary>
        /// Subscribes before reading, so the returned value is the state at registration time and
        /// later changes arrive only through the action.
        /// </summary>
        public object RegisterAndGetProperty(PathWithParams pathWithParams, Action<Object> action)
        {
            RegisterAndAddToList(pathWithParams, action);
            return ConvertValue(ViewModelLocator.Instance.State.GetItem(pathWithParams.Path, pathWithParams.Params));

        }

        /// <summary>
        /// The path is resolved with the StateParams in force now; changing StateParams later does
        /// not move this subscription.
        /// </summary>
        public object RegisterAndGetProperty(string path, Action<Object> action)
        {
            var pt = GetPathWithParams(path);
            RegisterAndAddToList(pt, action);
            return ConvertValue(ViewModelLocator.Instance.State.GetItem(pt.Path, pt.Params));

        }

        /// <summary>
        /// Same as the getter overload, but the current value is pushed into the action immediately
        /// instead of returned.
        /// </summary>
        public void RegisterPropertyAndStart(string path, Action<Object> action)
        {
            var pt = GetPathWithParams(path);
            RegisterAndAddToList(pt, action);
            action.Invoke(ConvertValue(ViewModelLocator.Instance.State.GetItem(pt.Path, pt.Params)));

        }
        public void RegisterPropertyAndStart(PathWithParams pathWithParams, Action<Object> action)
        {
            RegisterAndAddToList(pathWithParams, action);
            action.Invoke(ConvertValue(ViewModelLocator.Instance.State.GetItem(pathWithParams.Path, pathWithParams.Params)));
        }

        /// <summary>
        /// Unregistering by recipient removes every subscription of this instance, including those
        /// from RegisterPropertyPathMessage that are not kept in _Actions.
        /// </summary>
        public virtual void UnRegister()
        {
            MessengerInstance.Unregister(this);
            _Actions.Clear();
        }

        /// <summary>
        /// One entry per call of RegisterAndAddToList, holding the token and the wrapper action
        /// used for the messenger subscription.
        /// </summary>
        List<ActionMessage> _Actions = new List<ActionMessage>();

        private class ActionMessage
        {
            public string Token { get; private set; }
            public Action<Object> Action { get; private set; }
            public ActionMessage(string token, Action<Object> action)
            {
                this.Token = token;
                this.Action = action;
            }
        }

        /// <summary>
        /// Subscribes only; the action first runs when a matching message arrives.
        /// </summary>
        public void RegisterWithActiveParmas(string path, Action<Object> action)
        {
            var pt = GetPathWithParams(path);
            RegisterAndAddToList(pt, action);
        }

        /// <summary>
        /// Builds the same message shape the messenger delivers, but from the current state and its
        /// min/max, so callers can run a handler without waiting for a change.
        /// </summary>
        public void RunPropertyPathMessageAction<T>(string path, Action<PropertyPathProperty<T>> action,
            params int?[] arguments)
        {
            var state = ViewModelLocator.Instance.State;
            MinMaxValues minmax;
            var val = state.GetItemAndMinMax(path, out minmax, arguments);
            action(new PropertyPathProperty<T>(new PropertyPathMessage(path, val, minmax.Min, minmax.Max,
                arguments)));
        }

        /// <summary>
        /// The token is the raw path; the initial run needs both run and non-null StateParams, so
        /// with null StateParams the action waits for the first message.
        /// </summary>
        public void RegisterPropertyPathMessage<T>(string path, Action<PropertyPathProperty<T>> action, bool run = false)
        {
            MessengerInstance.Register<PropertyPathMessage>(this, path, true, e =>
            {
                action(new PropertyPathProperty<T>(e));
            });
            if (run && StateParams != null)
            {
                RunPropertyPathMessageAction(path, action, StateParams);
            }
        }

        private void RegisterAndAddToList(PathWithParams pathWithParams, Action<Object> action)
        {
            ActionMessage am;
            // Indexed paths use UpdateGenericPropertyMessage with a token built from the path and
            // its params; the wrapper reads Value through dynamic, so the delivered object must
            // expose that member at runtime.
            if (pathWithParams.Path.Contains("["))
            {
                var token = VnaApplication.ViewModel.Messages.UpdateGenericPropertyMessage.GenerateToken(pathWithParams.Path, pathWithParams.Params.Cast<int>().ToArray());
                am = new ActionMessage(token, (e) => action(((dynamic)e).Value));
                MessengerInstance.Register<UpdateGenericPropertyMessage>(this, am.Token, true, am.Action);
            }
            else
            {
                // Plain paths subscribe by path, then the handler re-resolves the message path and
                // forwards the value only when Channel, Trace and Marker all match, ignoring
                // messages for other channels or traces on the same path.
                am = new ActionMessage(pathWithParams.Path, (e) => action(e));
                MessengerInstance.Register<PropertyPathMessage>(this, pathWithParams.Path, true, e =>
                {
                    var ppPath = GetPathWithParams(e.Path);
                    if (ppPath.Channel == e.Channel && ppPath.Trace == e.Trace && ppPath.Marker == e.Marker)
                    {
                        am?.Action(e.Value);
                    }
                });
            }
            _Actions.Add(am);
        }

        private int?[] _stateParams = null;

        public int?[] StateParams { get { return _stateParams; }
            set
            {
                var oldval = _stateParams;
                _stateParams = value;
                // Any different array reference triggers a refresh, even with equal contents; only
                // reassigning the same reference, or null over null, skips it.
                if(oldval != StateParams || (oldval != null && !oldval.SequenceEqual(value)))
                    UpdateVnaStateProperty();
            }
        }

        public void SetStateParams(params int?[] stateParams)
        {
            StateParams = stateParams;
        }

        /// <summary>
        /// With StateParams null the path falls back to PathWithParams.GetActiveParams.
        /// </summary>
        public PathWithParams GetPathWithParams(string path) =>  StateParams == null ? PathWithParams.GetActiveParams(path) : new PathWithParams(path, StateParams);
        

        /// <summary>
        /// The setter may already refresh all marked properties before the subscriptions below are
        /// made.
        /// </summary>
        public void RegisterAndStartVnaStateProperties(params int?[] stateParams)
        {
            StateParams = stateParams;
            RegisterAndStartVnaStateProperties();
        }


        /// <summary>
        /// Properties typed PropertyPathProperty&lt;&gt; are rebuilt in their own concrete generic
        /// type from each message via Activator; all others receive the converted raw value.
        /// </summary>
        public void RegisterAndStartVnaStateProperties()
        {
            var propInfos = GetType().GetProperties().Where(e => Attribute.IsDefined(e, typeof(VnaStatePropertyAttribute)));
            foreach (var propInfo in propInfos)
            {
                var vPath = (VnaStatePropertyAttribute)propInfo.GetCustomAttributes(typeof(VnaStatePropertyAttribute), true).FirstOrDefault(e => e is VnaStatePropertyAttribute);
                if (propInfo.PropertyType.IsGenericType && propInfo.PropertyType.GetGenericTypeDefinition() == typeof(PropertyPathProperty<>))
                {
                    RegisterPropertyPathMessage<object>(vPath.Path, e => propInfo.SetValue(this, Activator.CreateInstance(propInfo.PropertyType, e.Msg)), true);
                }
                else
                    RegisterPropertyAndStart(vPath.Path, e => propInfo.SetValue(this, e));
            }
        }

        /// <summary>
        /// Pull-based refresh: reads each marked property from state with the current params,
        /// without touching subscriptions.
        /// </summary>
        public void UpdateVnaStateProperty()
        {
            var propInfos = GetType().GetProperties().Where(e => Attribute.IsDefined(e, typeof(VnaStatePropertyAttribute)));
            foreach (var propInfo in propInfos)
            {
                var vPath = (VnaStatePropertyAttribute)propInfo.GetCustomAttributes(typeof(VnaStatePropertyAttribute), true).FirstOrDefault(e => e is VnaStatePropertyAttribute);
                if (propInfo.PropertyType.IsGenericType && propInfo.PropertyType.GetGenericTypeDefinition() == typeof(PropertyPathProperty<>))
                {
                    RunPropertyPathMessageAction<object>(vPath.Path, e => propInfo.SetValue(this, Activator.CreateInstance(propInfo.PropertyType, e.Msg)), GetPathWithParams(vPath.Path).Params);
                    continue;
                }
                var value = ConvertValue(ViewModelLocator.Instance.State.GetItem(vPath.Path, GetPathWithParams(vPath.Path).Params));
                propInfo.SetValue(this, value);
            }
        }

        /// <summary>
        /// Unlike the bulk update, this always uses the plain GetItem path, even for
        /// PropertyPathProperty properties; an unknown or unmarked name throws ArgumentException.
        /// </summary>
        public void UpdateVnaStateProperty(string nameOfProperty)
        {
            var propInfos = GetType().GetProperties().Where(e => Attribute.IsDefined(e, typeof(VnaStatePropertyAttribute)));
            var needProp = propInfos.FirstOrDefault(e => e.Name == nameOfProperty);
            if (needProp == null)
                throw new ArgumentException(String.Format("Can't find {0} property", nameOfProperty), "nameOfProperty");
            var vPath = (VnaStatePropertyAttribute)needProp.GetCustomAttributes(typeof(VnaStatePropertyAttribute), true).FirstOrDefault(e => e is VnaStatePropertyAttribute);
            var value = ConvertValue(ViewModelLocator.Instance.State.GetItem(vPath.Path, GetPathWithParams(vPath.Path).Params));
            needProp.SetValue(this, value);

        }
    }
}
