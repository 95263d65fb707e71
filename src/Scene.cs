/*
 * Drives a stack of scenes. SceneManager creates one Scene component per type on its own
 * GameObject and reuses it. It calls onEnter before pushing a scene and onExit before popping it,
 * and each frame only the top scene is updated. A scene requests a change by setting transit,
 * which the manager consumes in its next Update, after that scene's onUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シーンの制御を行うマネージャクラスです。
/// </summary>
public abstract class SceneManager<T> : MonoBehaviour where T : SceneManagerContext
{
	private Dictionary<Type, Scene<T>> scenes = new Dictionary<Type, Scene<T>> ();
	
	private Stack<Scene<T>> layers = new Stack<Scene<T>> ();
	
	private T context;
	
	public abstract T init ();
		
	protected SceneManager ()
	{
	}

	public void Start ()
	{
		this.context = init ();
		
		Scene<T> scene = getSceneInstance (context.initSceneType);
		scene.isCurrent = true;
		scene.onEnter (this.context.initSceneParam);
		// isInit becomes true only after onEnter returns and turns false again before onExit, so
		// guarded handlers ignore calls made during either.
		scene.isInit = true;
		layers.Push (scene);
	}
	
	public void Update ()
	{
		Scene<T> layer = layers.Peek ();
		layer.onUpdate ();
		SceneTransit transit = layer.transit;
		if (transit != null) {
			// Cleared first so the same request is not handled again on the next frame.
			layer.transit = null;
			switch (transit.transitType) {
			case SceneTransit.TransitType.Replace:
				layer.isInit = false;
				layer.onExit ();
				layer.isCurrent = false;
				layers.Pop ();
				layer = getSceneInstance (transit.sceneType);
				layer.isCurrent = true;
				layer.onEnter (transit.param);
				layer.isInit = true;
				layers.Push (layer);
				break;
			// The lower scene stays pushed and entered but gets no onUpdate until the overlay
			// ends. EndOverlay then pops the overlay without re-entering the lower scene.
			case SceneTransit.TransitType.BeginOverlay: 
				Scene<T> nextLayer = getSceneInstance (transit.sceneType);
				nextLayer.isCurrent = true;
				nextLayer.onEnter (transit.param);
				nextLayer.isInit = true;
				layers.Push (nextLayer);
				break;
			case SceneTransit.TransitType.EndOverlay: 
				layer.isInit = false;
				layer.onExit ();
				layer.isCurrent = false;
				layers.Pop ();
				break;
			}
		}
	}
	
	private Scene<T> getSceneInstance (Type type)
	{
		if (scenes.ContainsKey (type)) {
			return scenes [type];
		}
		
		// The component goes on the manager's own GameObject, so every scene shares it as a
		// message target. onCreate runs only on this first creation.
		Scene<T> scene = (Scene<T>)gameObject.AddComponent (type);
		scene.manager = this;
		scene.context = this.context;
		scene.onCreate ();
		scenes [type] = scene;

		return scene;
	}
}

public class SceneTransit
{
	public enum TransitType
	{
		Replace,
		BeginOverlay,
		EndOverlay
	}
	
	public TransitType transitType;
	
	public Type sceneType;
	
	public object [] param;
	
	public SceneTransit (TransitType transitType, Type sceneType, params object[] param)
	{
		this.transitType = transitType;
		this.sceneType = sceneType;
		this.param = param;
	}
	
	/// <summary>
	/// Shorthand for a Replace transition.
	/// </summary>
	public SceneTransit (Type sceneType, params object[] param) : this(TransitType.Replace, sceneType, param)
	{
	}
}

public class SceneManagerContext
{
	public Type initSceneType;
	
	public object [] initSceneParam;
}

public class Scene<T> : MonoBehaviour where T : SceneManagerContext
{
	public bool isInit;
	public bool isCurrent;
	
	public SceneTransit transit;
	public T context { protected get; set; }
	public SceneManager<T> manager { private get; set; }
	
	public virtual void onCreate ()
	{
	}
	
	public virtual void onEnter (object[] param)
	{
	}
	
	public virtual void onUpdate ()
	{
	}

	public virtual void onExit ()
	{
	}
	
}
