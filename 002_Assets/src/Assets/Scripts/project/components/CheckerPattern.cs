using UnityEngine;
using System.Collections.Generic;

public class CheckerPattern : SpriteElement
{
    // PRIVATE STATIC CONST
    private const int _ICON_W = 4;
    private const int _ICON_H = 4;
    private const float _PULSE_ALTERNATE = 1.25f;
    private const float _PULSE_ALTERNATE_HALF = _PULSE_ALTERNATE * 0.5f;
    private const float _PULSE_CASCADE = 0.04f;
    private const int _PULSE_CASCADE_MOD = 8 * _ICON_W;
    private const float _PULSE_PHASE_TIME = 0.2f;
    private const float _PULSE_WIDE = 1.13f;
    private const float _PULSE_THIN = 0.87f;

    // PRIVATE MEMBERS
    private Element[] _icons;
    private Dictionary<string, float> _pulseDict1;
    private Dictionary<string, float> _pulseDict2;
    private Dictionary<string, float> _pulseDict3;
    private WMTweener _tween;
    private SpriteElement _checker;
    private PULSE_PATTERN _pulse;
    private float _pulseTimer;
    private int _cascadeValue;
    private int _cascadeDir;
    private float _boundsX;
    private float _boundsY;
    private int _numX;
    private int _numY;
    private int _originX;
    private int _originY;

    // CONSTRUCTOR/DISPOSE
    public override void dispose()
    {
        base.dispose();

        _icons = null;
        _tween = null;
        _pulseDict1 = null;
        _pulseDict2 = null;
        _pulseDict3 = null;
        _checker = null;
    }

    public override void update(float dt)
    {
        base.update(dt);

        // tile
        if (_rootTransform.position.x > ConstantsApp.STAGE_WIDTH + _boundsX)
        {
            _pos.x -= _boundsX * _numX;
        }
        else if (_rootTransform.position.x < -ConstantsApp.STAGE_WIDTH - _boundsX)
        {
            _pos.x += _boundsX * _numX;
        }
        if (-_rootTransform.position.y > 560f + _boundsY)
        {
            _pos.y -= _boundsY * _numY;
        }
        else if (-_rootTransform.position.y < -560f - _boundsY)
        {
            _pos.y += _boundsY * _numY;
        }

        // pulse
        _originX = Mathf.FloorToInt(_pos.x / _boundsX);
        _originY = Mathf.FloorToInt(_pos.y / _boundsY);

        float oldTimer = _pulseTimer;
        _pulseTimer -= dt;

        switch (_pulse)
        {
            case PULSE_PATTERN.ALTERNATE_TYPE:
                if (oldTimer > _PULSE_ALTERNATE_HALF && _pulseTimer <= _PULSE_ALTERNATE_HALF)
                {
                    _checkAlternatePulse(1);
                }
                if (_pulseTimer < 0)
                {
                    _checkAlternatePulse(0);
                    _pulseTimer = _PULSE_ALTERNATE;
                }
                break;
            case PULSE_PATTERN.CASCADE_TOP_LEFT:
            case PULSE_PATTERN.CASCADE_TOP_RIGHT:
            case PULSE_PATTERN.CASCADE_BOTTOM_RIGHT:
            case PULSE_PATTERN.CASCADE_BOTTOM_LEFT:
                if (_pulseTimer < 0)
                {
                    _cascadePulse();
                    _pulseTimer = _PULSE_CASCADE;
                }
                break;
        }
    }

    private void _checkAlternatePulse(int pNum)
    {
        if (!_checker.spriteRenderer.isVisible) return;

        bool killMe;
        for (int i = 0; i < _ICON_H; i++)
        {
            for (int j = 0; j < _ICON_W; j++)
            {
                killMe = false;
                if (i % 2 == 0)
                {
                    if (j % 2 == 0 && pNum == 0)
                    {
                        killMe = true;
                    }
                    else if (j % 2 != 0 && pNum == 1)
                    {
                        killMe = true;
                    }
                }
                else
                {
                    if (j % 2 == 0 && pNum == 1)
                    {
                        killMe = true;
                    }
                    else if (j % 2 != 0 && pNum == 0)
                    {
                        killMe = true;
                    }
                }
                if (killMe)
                {
                    _startBounce(_icons[i * _ICON_W + j]);
                }
            }
        }
    }

    private void _cascadePulse()
    {
        _cascadeValue = (_cascadeValue + _cascadeDir) % _PULSE_CASCADE_MOD;
        while (_cascadeValue < 0) { _cascadeValue += _PULSE_CASCADE_MOD; }
        if (!_checker.spriteRenderer.isVisible) return;

        int tileGlobalX = 0;
        int tileGlobalY = 0;
        int sum = 0;
        for (int i = 0; i < _ICON_H; i++)
        {
            for (int j = 0; j < _ICON_W; j++)
            {
                tileGlobalX = _originX * _ICON_W + j;
                tileGlobalY = _originY * _ICON_H + i;
                switch (_pulse)
                {
                    case PULSE_PATTERN.CASCADE_TOP_LEFT:
                    case PULSE_PATTERN.CASCADE_BOTTOM_RIGHT:
                        sum = (tileGlobalX + tileGlobalY);
                        break;
                    case PULSE_PATTERN.CASCADE_TOP_RIGHT:
                    case PULSE_PATTERN.CASCADE_BOTTOM_LEFT:
                        sum = (tileGlobalX - tileGlobalY);
                        break;
                }
                while (sum < 0) { sum += _PULSE_CASCADE_MOD; }
                if (sum % _PULSE_CASCADE_MOD == _cascadeValue)
                {
                    _startBounce(_icons[i * _ICON_W + j]);
                }
            }
        }
    }

    private void _startBounce(Element pElement)
    {
        _tween.tween(pElement, _PULSE_PHASE_TIME, _pulseDict1, true, EASE.EASE_OUT);
        _tween.tween(pElement, _PULSE_PHASE_TIME, _pulseDict2, false, EASE.EASE_OUT);
        _tween.tween(pElement, _PULSE_PHASE_TIME, _pulseDict3, false, EASE.EASE_OUT);
    }
}
