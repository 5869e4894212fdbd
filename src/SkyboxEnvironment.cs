/*
 * Swaps the skybox material whenever the environment controller switches environment. Types listed
 * in _mountainEnvironments get the mountains material with the skybox animation off. Every other
 * type gets the sunny material with the animation on.
 */
using UnityEngine;

public class SkyboxEnvironment : MonoBehaviour
{
    public EnvironmentController _envController;
    public Material _sunnyMat, _mountainsMat;
    public Animation _animSkybox;
    public Skybox _skyBox;
    public EnvironmentType[] _mountainEnvironments;

    void Awake()
    {
        if (_envController != null)
            _envController.OnEnvironmentSwitch += OnEnvSwitch;
    }

    void OnDestroy()
    {
        if (_envController != null)
            _envController.OnEnvironmentSwitch -= OnEnvSwitch;
    }

    void OnEnvSwitch(EnvironmentType type)
    {
        Material nextMat = _sunnyMat;
        _animSkybox.enabled = true;
        // A linear search through the list; the first match decides the result, so the loop breaks
        // there.
        for (int i = 0; i < _mountainEnvironments.Length; i++)
        {
            if (_mountainEnvironments[i] == type)
            {
                _animSkybox.enabled = false;
                nextMat = _mountainsMat;
                break;
            }
        }

        _skyBox.material = nextMat;
    }
}
