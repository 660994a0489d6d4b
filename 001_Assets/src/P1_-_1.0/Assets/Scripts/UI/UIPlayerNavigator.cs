using UnityEngine;

public class UIPlayerNavigator
{
	public UINavigator           UINavigator;
	public int                   CurrentElementIndex;
	public int                   PlayerIndex;
	public int                   InputDeviceIndex;
	public bool                  Active            = true;
	private bool                 useAllDevices     = false;
	private bool                 scrolling         = false;
	private Vector2              scrollTargetPosition;
	private Vector2              scrollBarTargetPosition;
	private float                mouseHighlightTimer;
	private	bool                 holdingButton;
	private	float                timeHolding;
	private UIKey                buttonBeingHolded;

	private StellarInputSystem   inputSystem
	{
		get
		{
			return StellarManager.Instance.InputSystem;
		}
	}

	private int                 maxOptions
	{
		get
		{
			return UINavigator.Elements.Count;
		}
	}

	private System.Collections.Generic.List<UINavigator.ElementInfo> elements
	{
		get
		{
			return UINavigator.Elements;
		}
	}

	private UINavigator.NavigationStyles navigationStyle
	{
		get
		{
			return UINavigator.NavigationStyle;
		}
	}

	private UINavigationElement currentElement
	{
		get
		{
			return UINavigator.Elements[CurrentElementIndex].Element;
		}
	}

	private int                 gridColumnsAmount
	{
		get
		{
			return UINavigator.GetGridColumnCount();
		}
	}

	// PUBLIC METHODS

	public void Init(UINavigator uiNavigator, int inputDeviceIndex, int playerIndex, bool useAllDevices)
	{
		UINavigator      = uiNavigator;
		InputDeviceIndex = inputDeviceIndex;
		PlayerIndex      = playerIndex;
		this.useAllDevices = useAllDevices;
	}

	public void CheckInputs()
	{
		// No elements to navigate with
		if(maxOptions < 2)
			return;

		if(navigationStyle == UINavigator.NavigationStyles.Vertical)
		{
			if(InputDown(UIKey.Down))
			{
				IncrementElement();
			}
			else if(InputDown(UIKey.Up))
			{
				DecrementElement();
			}
		}

		if(navigationStyle == UINavigator.NavigationStyles.Horizontal)
		{
			if(InputDown(UIKey.Right))
			{
				IncrementElement();
			}
			else if(InputDown(UIKey.Left))
			{
				DecrementElement();
			}
		}

		if(navigationStyle == UINavigator.NavigationStyles.HorizontalBumpers)
		{
			if(InputDown(UIKey.BumperR) && InputDown(UIKey.BumperL))
				return;
			else if(InputDown(UIKey.BumperR))
			{
				IncrementElement();
				currentElement.Selection(PlayerIndex, false);
			}
			else if(InputDown(UIKey.BumperL))
			{
				DecrementElement();
				currentElement.Selection(PlayerIndex, false);
			}
		}

		if(navigationStyle == UINavigator.NavigationStyles.Grid)
		{
			int firstElement = CurrentElementIndex;

			if(InputDown(UIKey.Right))
			{
				do
				{
					CurrentElementIndex += 1;

					// Avoid horizontal overflow
					if(CurrentElementIndex % gridColumnsAmount == 0)
					{
						// if holding, stop at the end
						if(holdingButton)
						{
							CurrentElementIndex = firstElement;
							return;
						}
						else if(UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.RightEnabled)
						{
							// Activate external overflow events if condition is met
							CurrentElementIndex = firstElement;
							UINavigator.ExtendedCalls.RightOverflowEvent.Invoke(PlayerIndex);
							return;
						}
						else
						{
							CurrentElementIndex -= gridColumnsAmount;
						}
					}
						

					// Avoid the bottom of the grid overflow if the grid is not full, this can happen since the
					// checker looks at the grid columns and not the amount of elements per row,
					// which is what causes the overflow.
					if(CurrentElementIndex > maxOptions - 1)
					{
						// if holding, stop at the end
						if(holdingButton)
						{
							CurrentElementIndex = firstElement;
							return;
						}
						else
						{
							CurrentElementIndex -= (CurrentElementIndex % gridColumnsAmount);
						}
					}

					// The navigation looped enough times to get back to the original element.
					if(CurrentElementIndex == firstElement)
						return;

				} while(!IsCurrentElementAvailable());

				HighlightCurrentElement(true);
			}
			else if(InputDown(UIKey.Left))
			{
				do
				{
					CurrentElementIndex -= 1;

					// Avoid horizontal overflow
					if((CurrentElementIndex + 1) % gridColumnsAmount == 0)
					{
						// if holding, stop at the end
						if(holdingButton)
						{
							CurrentElementIndex = firstElement;
							return;
						}
						else if(UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.LeftEnabled)
						{
							// Activate external overflow events if condition is met
							CurrentElementIndex = firstElement;
							UINavigator.ExtendedCalls.LeftOverflowEvent.Invoke(PlayerIndex);
							return;
						}
						else
						{
							CurrentElementIndex += gridColumnsAmount;
						}
					}

					// Avoid wrapping and instead stop at the end if holding
					if(CurrentElementIndex < 0)
					{
						// if holding, stop at the end
						if(holdingButton)
						{
							CurrentElementIndex = firstElement;
							return;
						}
						else
						{
							CurrentElementIndex = maxOptions - 1;
						}
					}

					// The navigation looped enough times to get back to the original element.
					if(CurrentElementIndex == firstElement)
						return;

				} while(!IsCurrentElementAvailable());

				HighlightCurrentElement(true);
			}
			else if(InputDown(UIKey.Down))
			{
				do
				{
					CurrentElementIndex += gridColumnsAmount;
					int referenceElementIndex = (CurrentElementIndex % gridColumnsAmount);

					if(CurrentElementIndex > maxOptions - 1)
					{
						// if holding, stop at the end
						if(holdingButton)
						{
							CurrentElementIndex = firstElement;
							return;
						}
						else if(UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.DownEnabled)
						{
							// Activate external overflow events if condition is met
							CurrentElementIndex = firstElement;
							UINavigator.ExtendedCalls.DownOverflowEvent.Invoke(PlayerIndex);
						}
						else
						{
							CurrentElementIndex = referenceElementIndex;
						}
					}

					// The navigation looped enough times to get back to the original element.
					if(CurrentElementIndex == firstElement)
						return;

				} while(!IsCurrentElementAvailable());

				HighlightCurrentElement(true);
			}
			else if(InputDown(UIKey.Up))
			{
				do
				{
					CurrentElementIndex -= gridColumnsAmount;

					if(CurrentElementIndex < 0)
					{
						// if holding, stop at the end
						if(holdingButton)
						{
							CurrentElementIndex = firstElement;
							return;
						}
						else if(UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.UpEnabled)
						{
							// Activate external overflow events if condition is met
							CurrentElementIndex = firstElement;
							UINavigator.ExtendedCalls.UpOverflowEvent.Invoke(PlayerIndex);
						}
						else
						{
							int rows       = Mathf.CeilToInt((float)maxOptions / (float)gridColumnsAmount);
							CurrentElementIndex += (gridColumnsAmount * rows);
						}
					}

					// The navigation looped enough times to get back to the original element.
					if(CurrentElementIndex == firstElement)
						return;

				} while(!IsCurrentElementAvailable());

				HighlightCurrentElement(true);
			}
		}

		if(navigationStyle == UINavigator.NavigationStyles.Custom)
		{
			int firstElement = CurrentElementIndex;

			UINavigator.CustomNavigationData customNavigation = elements[CurrentElementIndex].CustomNavigation;

			bool foundValidElement = false;

			if(InputDown(UIKey.Down))
			{
				foundValidElement = SelectAvailableElement(customNavigation.DownSelections);

				if(foundValidElement == false && UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.DownEnabled)
				{
					UINavigator.ExtendedCalls.DownOverflowEvent.Invoke(PlayerIndex);
				}
			}
			else if(InputDown(UIKey.Up))
			{
				foundValidElement = SelectAvailableElement(customNavigation.UpSelections);

				if(foundValidElement == false && UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.UpEnabled)
				{
					UINavigator.ExtendedCalls.UpOverflowEvent.Invoke(PlayerIndex);
				}
			}
			else if(InputDown(UIKey.Left))
			{
				foundValidElement = SelectAvailableElement(customNavigation.LeftSelections);
				
				if(foundValidElement == false && UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.LeftEnabled)
				{
					UINavigator.ExtendedCalls.LeftOverflowEvent.Invoke(PlayerIndex);
				}
			}
			else if(InputDown(UIKey.Right))
			{
				foundValidElement = SelectAvailableElement(customNavigation.RightSelections);

				if(foundValidElement == false && UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.RightEnabled)
				{
					UINavigator.ExtendedCalls.RightOverflowEvent.Invoke(PlayerIndex);
				}
			}

			if(foundValidElement)
			{
				HighlightCurrentElement(true);
			}
			else
			{
				CurrentElementIndex = firstElement;
			}
		}


		// SELECT
		if(navigationStyle != UINavigator.NavigationStyles.HorizontalBumpers
		   && InputDown(UIKey.Confirm, false) && holdingButton == false)		
		{
			currentElement.Selection(PlayerIndex, true);
		}


		// BACK
		if(InputDown(UIKey.Cancel, false))
		{
			UINavigator.CancelEvent.Invoke();
		}

	}

	public void IncrementElement()
	{
		int firstElement = CurrentElementIndex;

		do
		{
			CurrentElementIndex += 1;

			// The element has reached the end
			if(CurrentElementIndex > maxOptions - 1)
			{
				// if holding, stop at the end
				if(holdingButton) {
					CurrentElementIndex = firstElement;
					return;
				} else {
					if(UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.IsIncrementElementEnabled())
					{
						// Increment the element by 1 in the external extended call class
						UINavigator.ExtendedCalls.ProcessIncrementElement(PlayerIndex);
						return;
					}
					else
					{
						CurrentElementIndex = 0;
					}
				}
			}

			// The navigation looped enough times to get back to the original element.
			if(CurrentElementIndex == firstElement)
				return;				


		} while(!IsCurrentElementAvailable());

		HighlightCurrentElement(true);
	}

	public void DecrementElement()
	{
		int firstElement = CurrentElementIndex;

		do
		{
			CurrentElementIndex -= 1;

			
			if(CurrentElementIndex < 0)
			{
				// if holding, stop at the end
				if(holdingButton)
				{
					CurrentElementIndex = firstElement;
					return;
				}
				else
				{
					if(UINavigator.ExtendedCalls != null && UINavigator.ExtendedCalls.IsDecrementElementEnabled())
					{
						// Decrease the element by 1 in the external extended call class
						UINavigator.ExtendedCalls.ProcessDecrementElement(PlayerIndex);
						return;
					}
					else
					{
						CurrentElementIndex = maxOptions - 1;
					}
				}
			}

			// The navigation looped enough times to get back to the original element.
			if(CurrentElementIndex == firstElement)
				return;	

		} while(!IsCurrentElementAvailable());

		HighlightCurrentElement(true);
	}

	private bool SelectAvailableElement(System.Collections.Generic.List<UINavigationElement> elements)
	{
		
		foreach (var element in elements)
		{
			CurrentElementIndex = GetElementIndex(element);
			
			if(IsCurrentElementAvailable())
			{
				return true;
			}
		}

		return false;
	}

    public void HighlightCurrentElement(bool playSound = false)
	{			
		// Check if we should prevent highlight
		if(UINavigator.DontHighlightWhenDisabled && Active == false) 
		{
			return;
		}

		if(playSound == false)
		{
			UINavigator.LastHighlightedElement = currentElement;
		}

		currentElement.ToggleHighlight(true, PlayerIndex);
		DisableAllHighlights(true);

		UINavigator.OnHighlightEvent.Invoke();

		// Scrolling
		// don't scroll on mouse selection
		if(UINavigator.ScrollEnabled &&
           UINavigator.GetEnabledElementsCount() >= UINavigator.AmountOfOptionsToEnableScroll &&
           UINavigator.UsedMouseInLastInput == false)
		{

			int currentElementIndex = currentElement.NavigationIndex;

			ScrollToOption(currentElementIndex);
		}

		UINavigator.UsedMouseInLastInput = false;
	}

	public void ScrollToOption(int currentElementIndex)
	{
		// Grid
		if(UINavigator.NavigationStyle == UINavigator.NavigationStyles.Grid)
		{
			// if reached the index after the enabled elements, the scroll stops, then trigger the animation
			if(currentElementIndex < UINavigator.AmountOfOptionsToEnableScroll)
			{
				scrollTargetPosition = UINavigator.ScrollStartPosition;

				if(UINavigator.ScrollBarEnabled) 
					scrollBarTargetPosition  = UINavigator.ScrollBarStartPosition;
			}
			else
			{
				int    enabledOptionsAmount    = UINavigator.GetEnabledElementsCount();
				int    disabledOptionsAmount   = UINavigator.Elements.Count - enabledOptionsAmount;
				int    enabledRowsCount        = Mathf.CeilToInt((float)enabledOptionsAmount / (float)UINavigator.ManualGridColumnAmount);

				// At least one row is needed to open the scroll ability.
				// The normal enabledRows amount can be 0 if the grid is bigger than 1 with all its elements enabled
				int    targetRows              = Mathf.Max(1, enabledRowsCount);

				int    currentElementRow       = Mathf.FloorToInt(currentElementIndex / UINavigator.ManualGridColumnAmount);

				int    disabledRowsCount       = Mathf.CeilToInt((float)disabledOptionsAmount / (float)UINavigator.ManualGridColumnAmount);
				Vector2 scrollEndPositionGrid  = GetScrollEndPositionGrid(disabledRowsCount);

				// Set targets according to the values gotten before
				int targetRowToUse             = Mathf.Max(1, targetRows - 1);

				scrollTargetPosition = MathUtils.MapRange(currentElementRow, 0, targetRowToUse, UINavigator.ScrollStartPosition, scrollEndPositionGrid);

				if(UINavigator.ScrollBarEnabled)
				{
					Vector2 totalScrollMovement      = scrollEndPositionGrid - UINavigator.ScrollStartPosition;

					float projectionRatio            = Vector2.Dot(scrollTargetPosition - UINavigator.ScrollStartPosition, totalScrollMovement) / totalScrollMovement.sqrMagnitude;
					float percentMovement            = projectionRatio * 100;

					// Last set of options which positions the scrollbar at the end of its travel, which is the most optimal situation
					scrollBarTargetPosition 	= MathUtils.MapRange(percentMovement, 0, 100, UINavigator.ScrollBarStartPosition, UINavigator.ScrollBarEndPosition);
				}
			}
		}
		// Any other
		else 
		{
			if(currentElementIndex < UINavigator.AmountOfOptionsToEnableScroll)
			{
				scrollTargetPosition = UINavigator.ScrollStartPosition;

				if(UINavigator.ScrollBarEnabled)
				{
					scrollBarTargetPosition = UINavigator.ScrollBarStartPosition;
				}
			}

			else
			{
				int enabledOptionsAmount     = UINavigator.GetEnabledElementsCount() - 1;
				int disabledOptionsAmount    = UINavigator.Elements.Count - 1 - enabledOptionsAmount;
				Vector2 scrollEndPositionAux = GetScrollEndPosition(disabledOptionsAmount);

				scrollTargetPosition = MathUtils.MapRange(currentElementIndex, 0, enabledOptionsAmount, UINavigator.ScrollStartPosition, scrollEndPositionAux);

				if(UINavigator.ScrollBarEnabled)
				{
					Vector2 totalScrollMovement      = scrollEndPositionAux - UINavigator.ScrollStartPosition;

					float projectionRatio            = Vector2.Dot(scrollTargetPosition - UINavigator.ScrollStartPosition, totalScrollMovement) / totalScrollMovement.sqrMagnitude;
					float percentMovement            = projectionRatio * 100;

					// Last set of options which positions the scrollbar at the end of its travel, which is the most optimal situation
					scrollBarTargetPosition 	= MathUtils.MapRange(percentMovement, 0, 100, UINavigator.ScrollBarStartPosition, UINavigator.ScrollBarEndPosition);
				}
			}
		}

		scrolling = true;
	}

	public void ResetScroll()
	{
		scrolling            = false;
		scrollTargetPosition = UINavigator.ScrollStartPosition;
		scrollBarTargetPosition = UINavigator.ScrollBarStartPosition;
	}

	private Vector2 GetScrollEndPosition(int disabledElementsCount)
	{
		if(UINavigator.AutoScrollEnd)
		{
			UINavigator.UpdateAutoScrollEnd();
			return UINavigator.ScrollEndPosition;
		}

		Vector2 totalMovement      = (UINavigator.ScrollEndPosition - UINavigator.ScrollStartPosition);
		float   totalMovementAbsY  = Mathf.Abs(totalMovement.y);
		float   totalMovementAbsX  = Mathf.Abs(totalMovement.x);

		Vector2 disabledMovement   = UINavigator.ScrollOptionSize * disabledElementsCount;
		if(totalMovement.y < 0)
			disabledMovement.y = -Mathf.Abs(disabledMovement.y);
		else
			disabledMovement.y = Mathf.Abs(disabledMovement.y);

		if(totalMovement.x < 0)
			disabledMovement.x = -Mathf.Abs(disabledMovement.x);
		else
			disabledMovement.x = Mathf.Abs(disabledMovement.x);


		if(Mathf.Abs(disabledMovement.y) > totalMovementAbsY)
		{
			disabledMovement.y = totalMovement.y;
		}

		if(Mathf.Abs(disabledMovement.x) > totalMovementAbsX)
		{
			disabledMovement.x = totalMovement.x;
		}

		return UINavigator.ScrollEndPosition - disabledMovement;
	}


	private Vector2 GetScrollEndPositionGrid(int disabledRowsCount)
	{
		if(UINavigator.AutoScrollEnd)
		{
			UINavigator.UpdateAutoScrollEnd();
			return UINavigator.ScrollEndPosition;
		}

		Vector2 totalMovement      = (UINavigator.ScrollEndPosition - UINavigator.ScrollStartPosition);
		float   spacingSize        = UINavigator.ScrollOptionGridSpacingSize;
		float   optionHeight       = UINavigator.ScrollOptionSize.y;
		Vector2 disabledMovement   = Vector2.zero;

		if(disabledRowsCount > 0)
		{
			// Calculate each row size
			float height = (optionHeight * disabledRowsCount) + (spacingSize * (disabledRowsCount - 1));
			// Add more spacing to offset the correct change
			height  += spacingSize;
			disabledMovement.y = height;
		}

		if(totalMovement.y < 0)
			disabledMovement.y = -Mathf.Abs(disabledMovement.y);
		else
			disabledMovement.y = Mathf.Abs(disabledMovement.y);

		if(totalMovement.x < 0)
			disabledMovement.x = -Mathf.Abs(disabledMovement.x);
		else
			disabledMovement.x = Mathf.Abs(disabledMovement.x);

		if(Mathf.Abs(disabledMovement.y) > Mathf.Abs(totalMovement.y))
		{
			disabledMovement.y = totalMovement.y;
		}

		if(Mathf.Abs(disabledMovement.x) > Mathf.Abs(totalMovement.x))
		{
			disabledMovement.x = totalMovement.x;
		}

		return UINavigator.ScrollEndPosition - disabledMovement;
	}

	public void Update()
	{
		CheckInputs();

		if(scrolling)
		{
			// Scroll Preview movement
			Vector2 actualPosition = (Vector2)UINavigator.ScrollContent.localPosition;
			if(Vector2.Distance(actualPosition, scrollTargetPosition) < UINavigator.ScrollOptionSize.y * UINavigator.mouseActivationThreshold)
			{
				UINavigator.MouseActive = true;
			}
			else
			{
				UINavigator.MouseActive = false;
			}

			if(Vector2.Distance(actualPosition, scrollTargetPosition) > 0.5f)
			{
				// Lerp movement
				UINavigator.ScrollContent.localPosition = Vector2.Lerp(UINavigator.ScrollContent.localPosition, scrollTargetPosition, UINavigator.ScrollSpeed * Time.deltaTime);
			}
			else
			{
				// Set end position and stop scrolling
				UINavigator.ScrollContent.localPosition = scrollTargetPosition;
				scrolling               = false;

				// Extra security to make sure the cursor is active if we arrive at the end and the target
				// positions are the same, this is to avoid having the cursor stay hidden if scrolling was too fast
				UINavigator.MouseActive = true;
			}
		}

		if(UINavigator.ScrollBarEnabled)
			UINavigator.ScrollBar.localPosition = Vector2.Lerp(UINavigator.ScrollBar.localPosition, scrollBarTargetPosition, UINavigator.ScrollSpeed * Time.deltaTime);

		StellarInputDevice inputDevice       = inputSystem.GetInputDevice(InputDeviceIndex);
		bool               checkRestriction;

		// only do the check if the variable is set true if it doesn't do the check and just set the same check as always
		if(UINavigator.RestrictScrollToKeyboardDevices)
		{
			checkRestriction = inputDevice == null || inputDevice.DeviceType == InputDeviceType.Keyboard;
		}

		else 
		{
			checkRestriction = true;
		}

		// Scroll with the mouse wheel
		if(UINavigator.ScrollEnabled && checkRestriction)
		{
			if(Input.mouseScrollDelta.y > 0)
			{
				int currentElementIndex = currentElement.NavigationIndex;

				if(navigationStyle == UINavigator.NavigationStyles.Grid)
				{
					if(currentElementIndex - UINavigator.ManualGridColumnAmount < 0)
					{
						// Go to first element to avoid negative index
						CurrentElementIndex  = 0;
						HighlightCurrentElement();
					}
					else
					{
						CurrentElementIndex = currentElementIndex - UINavigator.ManualGridColumnAmount;
						HighlightCurrentElement();
					}
				}
				else
				{
					DecrementElement();
				}

				
			}
			else if(Input.mouseScrollDelta.y < 0)
			{
				int currentElementIndex = currentElement.NavigationIndex;

				// Avoid disabled last element
				int currentElementIndexIncremented = currentElementIndex + UINavigator.ManualGridColumnAmount;

				if(navigationStyle == UINavigator.NavigationStyles.Grid)
				{
					// Scroll until the last element
					if(currentElementIndexIncremented <= maxOptions - 1
						&& UINavigator.Elements[currentElementIndexIncremented].Element.Enabled)
					{
						CurrentElementIndex = currentElementIndex + UINavigator.ManualGridColumnAmount;
						HighlightCurrentElement();
					}
						
					else
					{
						// find the next disabled element to move the scroll stopping before
						for(int i = currentElementIndex + 1; i <= maxOptions; i++)
						{
							if(i > maxOptions - 1 || !UINavigator.Elements[i].Element.Enabled)
							{
								// Reference it to the real start
								CurrentElementIndex = i - 1;
								HighlightCurrentElement();
								break;
							}
						}
					}
				}
				else
				{
					IncrementElement();
				}
				
			}

			// Deactivate mouse hover inmediatly after mouse scrolling
			if(mouseHighlightTimer > 0)
			{
				mouseHighlightTimer = -Time.deltaTime;
			}
		}
		
	}

	public void DisableAllHighlights(bool ignoreCurrentElement = false)
	{
		for(int i = 0; i < elements.Count; i++)
		{
			if(ignoreCurrentElement == false || elements[i].Element != currentElement)
			{
				if(elements[i].Element.gameObject.activeInHierarchy)
					elements[i].Element.ToggleHighlight(false, PlayerIndex);
			}
		}
	}

	// PRIVATE METHODS
	
	// CHECKS
	private bool IsCurrentElementAvailable()
	{
		// No more elements
		if(elements.Count - 1 < CurrentElementIndex)
		{
			return false;
		}

		// Element in cooldown
		if(currentElement.Enabled == false)
		{
			return false;
		}

		return true;
	}


	// INPUT METHODS

	// InputDown with holding check
	private bool InputDown(UIKey uIKey, bool checkHold = true)
	{
		// Make sure input is pressed or it was released first
		if(useAllDevices)
		{
			if(inputSystem.GetUIInputDown(uIKey, UINavigator.InputLayer, false))
			{
				holdingButton = false;
				timeHolding   = 0;
				return true;
			}
		}
		else if(inputSystem.GetUIInputDown(InputDeviceIndex, uIKey, UINavigator.InputLayer, false))
		{
			holdingButton = false;
			timeHolding = 0;
			return true;
		}

		// Input hold to action the button repeatedly
		if(checkHold && InputHold(uIKey))
		{
			// If holding enough, trigger again and again each connection of the button
			if(holdingButton)
			{
				timeHolding += Time.deltaTime;

				if(timeHolding > 0.05f)
				{
					timeHolding = 0;
					return true;
				}
			}
			else
			{
				timeHolding += Time.deltaTime;

				// Start holding after x sec
				if(timeHolding > 0.5f)
				{
					holdingButton      = true;
					buttonBeingHolded  = uIKey;
					timeHolding        = 0;
					return true;
				}
			}
		}


		// Reset hold
		if(InputUp(uIKey) && holdingButton && buttonBeingHolded == uIKey)
		{
			timeHolding        = 0;
			holdingButton      = false;
		}

		return false;
	}

	private bool InputHold(UIKey uIKey)
	{
		if(useAllDevices)
		{
			if(inputSystem.GetUIInputHold(uIKey, UINavigator.InputLayer, false))
			{
				return true;
			}
		}
		else if(inputSystem.GetUIInputHold(InputDeviceIndex, uIKey, UINavigator.InputLayer, false))
		{
			return true;
		}

		return false;
	}

	private bool InputUp(UIKey uIKey)
	{
		if(useAllDevices)
		{
			if(inputSystem.GetUIInputUp(uIKey, UINavigator.InputLayer, false))
			{
				return true;
			}
		}
		else if(inputSystem.GetUIInputUp(InputDeviceIndex, uIKey, UINavigator.InputLayer, false))
		{
			return true;
		}

		return false;
	}

	private int GetElementIndex(UINavigationElement element)
	{
		for(int i = 0; i < elements.Count; i++)
		{
			if(elements[i].Element == element)
			{
				return i;
			}
		}

		return -1;
	}
}
